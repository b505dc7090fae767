using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// Holds the current skin: its items are the SkinItemBase components below this object.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinManager")]
	public class SkinManager : MonoBehaviour
	{
		private static SkinManager instance;

		public static SkinManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The first active item of type T whose GameObject is named name, or null.
		/// </summary>
		public T GetSkinItem<T>(string name) where T : SkinItemBase
		{
			foreach (T item in GetComponentsInChildren<T>())
			{
				if (item.name == name)
				{
					return item;
				}
			}
			return null;
		}

		private void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
