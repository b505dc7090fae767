using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// Simple skin user that uses SkinManager.GetSkinItem to retrieve skin items.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinUserSimple")]
	public class SkinUserSimple : SkinUserBase 
	{
	}
}
