/*
 * Hooks the Button on the same GameObject to the virtual OnClick in Awake, which does nothing
 * here, and unhooks it in OnDestroy if a Button was found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UniUI
{
	/// <summary>
	/// Menu button.
	/// </summary>
	[AddComponentMenu("UniUI/MenuButton")]
	public class MenuButton : MonoBehaviour
	{
		private Button button;

		/// <summary>
		/// Raises the click event.
		/// </summary>
		public virtual void OnClick ()
		{
			
		}

		private void Awake ()
		{
			button = GetComponent<Button> ();
			button.onClick.AddListener (OnClick);
		}

		private void OnDestroy ()
		{
			if (button != null)
			{
				button.onClick.RemoveListener (OnClick);
			}
		}
	}
}
