/*
 * Fills the Text on this GameObject with the mission text of the goal skin item named by
 * skinItemName. If that item is absent, the text is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_ChallengeMissionText")]
	public class SkinItemApplicator_ChallengeMissionText : SkinItemApplicatorBase {
	
		private Text textComponent;
		/// <summary>
		/// When true, the modifiers' mission text is appended to the goal's own text.
		/// </summary>
		public bool includeModifiers = true;

		protected override void OnSkinChange() {

			SkinItem_ChallengeGoalBase goalItem = this.GetSkinItem<SkinItem_ChallengeGoalBase>(this.skinItemName);

			if(textComponent == null) {
				textComponent = this.GetComponent<Text>();
			}

			if(goalItem == null) {
				textComponent.text = string.Empty;
			} else {
				textComponent.text = goalItem.GetMissionText(includeModifiers);
			}
		}
	
	}
}
