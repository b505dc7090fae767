using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// An int item that can be retrieved from a SkinManager.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinItem_IntBase")]
	public abstract class SkinItem_IntBase : SkinItemBase
	{
		public abstract int GetInt(int index = 0, int count = 1);
	}
}
