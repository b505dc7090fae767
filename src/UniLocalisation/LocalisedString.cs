/*
 * Holds a localisation id. Value looks up its text on every read.
 */
namespace UniLocalisation{
    using UnityEngine;

	[System.Serializable]
	public class LocalisedString{
		[SerializeField]
		private string localisationID;

		public string Value{
			get{ return ZHLocalization.GetString(this.localisationID); }
		}
	}
}
