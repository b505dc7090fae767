/*
 * Shows a goal's progression text in the Text on this GameObject. The Text stays hidden until the
 * goal returns a non-empty string. It refreshes when the goal raises onGoalProgress, on each skin
 * change, and when a challenge starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_ChallengeGoalCounter")]
	public class SkinItemApplicator_ChallengeProgressionCounter : SkinItemApplicatorBase {
	
		private Text textComponent;
		public SkinItem_ChallengeGoalBase goal;

		protected override void OnAwake() {


			if(textComponent == null) {
				textComponent = this.GetComponent<Text>();
			}

			// Hidden at start so nothing shows before the first progress refresh.
			textComponent.enabled = false;

			ChallengeManager.onChallengeStart += OnChallengeStart;
			Debug.Log("OnAwake");
		}
	
		protected override void OnAwakeEnd() {
			Debug.Log("OnAwakeEnd");
			ChallengeManager.onChallengeStart -= OnChallengeStart;
			if(goal != null) {
				goal.onGoalProgress -= OnGoalProgress;
			}
		}

		protected override void OnSkinChange() {
			Debug.Log("OnSkinChange");
			if(goal != null) {


				// Removing the handler before adding it keeps a single subscription, however many
				// times the skin changes.
				goal.onGoalProgress -= OnGoalProgress;
				goal.onGoalProgress += OnGoalProgress;


			}


			OnGoalProgress();

		}

		private void OnGoalProgress() {


			if(goal == null) {

				return;
			}

			string progression = goal.GetProgressionText();

			// An empty progression, such as BestScore hiding a zero score, hides the Text instead
			// of showing a blank label.
			if(progression == string.Empty) {
				textComponent.enabled = false;
			} else {
				textComponent.enabled = true;
			}
			textComponent.text = progression;
		}

		private void OnChallengeStart() {
			OnGoalProgress();
		}
	}
}
