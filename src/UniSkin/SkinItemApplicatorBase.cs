using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// Applies an item of the current skin to its object. The base owns Awake, Start and
	/// OnDestroy: OnAwake at Awake, OnSkinChange at Start (after whoever made the object has set
	/// its fields), OnAwakeEnd at OnDestroy.
	/// </summary>
	public abstract class SkinItemApplicatorBase : MonoBehaviour
	{
		/// <summary>
		/// The name of the skin item this applies.
		/// </summary>
		public string skinItemName;

		protected abstract void OnSkinChange();

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnAwakeEnd()
		{
		}

		/// <summary>
		/// The named item of the current skin, or null when there is no SkinManager or no such item.
		/// </summary>
		protected T GetSkinItem<T>(string name) where T : SkinItemBase
		{
			if (SkinManager.Instance == null)
			{
				return null;
			}
			return SkinManager.Instance.GetSkinItem<T>(name);
		}

		private void Awake()
		{
			OnAwake();
		}

		private void Start()
		{
			OnSkinChange();
		}

		private void OnDestroy()
		{
			OnAwakeEnd();
		}
	}
}
