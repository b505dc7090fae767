using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// Script component to call our skin restorer.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinRestorer_Caller_Start")]
	public class SkinRestorer_Caller_Start : MonoBehaviour 
	{
		/// <summary>
		/// The skin restorer.
		/// </summary>
		public SkinRestorer skinRestorer;

		/// <summary>
		/// Subscribed in Awake, before Start restores the skin; the static event is released in
		/// OnDestroy.
		/// </summary>
		private void Awake ()
		{
			SkinManager.onSkinChange += OnSkinChange;
		}

		private void Start () 
		{
			// Deferred to Start, so it runs after every Awake in the scene.
			skinRestorer.Restore ();
		}

		private void OnDestroy ()
		{
			SkinManager.onSkinChange -= OnSkinChange;
		}

		private void OnSkinChange ()
		{
			// Every skin change is persisted at once.
			skinRestorer.Save ();
		}
	}
}
