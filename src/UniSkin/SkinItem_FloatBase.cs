using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// A float item that can be retrieved from a SkinManager.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinItem_FloatBase")]
	public abstract class SkinItem_FloatBase : SkinItemBase
	{
		public abstract float GetFloat(int index = 0, int count = 1);
	}
}
