using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// An item of the current skin, found by its GameObject name through SkinManager.GetSkinItem.
	/// </summary>
	public abstract class SkinItemBase : MonoBehaviour
	{
	}
}
