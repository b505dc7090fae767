using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// A sprite item that can be retrieved from a SkinManager.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinItem_SpriteBase")]
	public abstract class SkinItem_SpriteBase : SkinItemBase
	{
		public abstract Sprite GetSprite(int index = 0, int count = 1);
	}
}
