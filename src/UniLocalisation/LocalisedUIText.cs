/*
 * Sets a UI Text once, on Awake, to the localised string between a prefix and a suffix, optionally
 * forced to one case.
 */
namespace UniLocalisation{
	using UnityEngine;
	using UnityEngine.UI;

	[AddComponentMenu("UniLocalisation/LocalisedUIText")]
	public class LocalisedUIText : MonoBehaviour {
		public enum ECaseMode
		{
			None, ForceUpperCase, ForceLowerCase
		}

		public string prefix = string.Empty;
		public string suffixe = string.Empty;
		public LocalisedString localisedText;
		public ECaseMode caseMode = ECaseMode.None;
		private UnityEngine.UI.Text uiText;

		private void Awake () {
			this.uiText = GetComponent<Text>();

			UpdateText();
		}

		private void UpdateText () {
			// Case forcing runs after the strings are joined, so it also changes the prefix and
			// the suffix.
			var textToDisplay = prefix + this.localisedText.Value + suffixe;

			switch(this.caseMode)
			{
				case ECaseMode.ForceLowerCase:
					textToDisplay = textToDisplay.ToLower();
					break;

				case ECaseMode.ForceUpperCase:
					textToDisplay = textToDisplay.ToUpper();
					break;
			}

			// UpdateText is called only from Awake, so later language changes do not refresh this
			// text.
			this.uiText.text = textToDisplay;
		}
	}
}
