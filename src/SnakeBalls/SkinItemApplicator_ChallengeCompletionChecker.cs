/*
 * Drives the assigned challenge goal each frame while a game is running. It forwards
 * ChallengeManager start and end events to the goal. Each frame it asks the goal to update, then
 * checks completion, and reports the result to both the goal and ChallengeManager. The
 * subscriptions made in OnAwake are removed in OnAwakeEnd, so they stay paired.
 */
using UnityEngine;
using UnityEngine.UI;
using UniSkin;
using GameFramework;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_ChallengeCompletionChecker")]
	public class SkinItemApplicator_ChallengeCompletionChecker : SkinItemApplicatorBase {
	
		public SkinItem_ChallengeGoalBase goal;

		protected override void OnSkinChange() {
	
		}

		protected override void OnAwake() {

			ChallengeManager.onChallengeStart += OnChallengeStart;
			ChallengeManager.onChallengeEnd += OnChallengeEnd;

		}

		protected override void OnAwakeEnd() {
			ChallengeManager.onChallengeStart -= OnChallengeStart;
			ChallengeManager.onChallengeEnd -= OnChallengeEnd;

		}

		void LateUpdate () {

			if(goal == null) {
				return;
			}

			// Goals tick only during active play, so timers pause before the game starts and after
			// game over.
			if(Game.Instance == null || Game.Instance.IsGameOver || !Game.Instance.IsGameStarted) {
				return;
			}
		
			// The update runs before the completion check, so a timer that expires this frame is
			// reported in the same frame.
			goal.NotifyUpdateChallenge();

			if(goal.CheckIfChallengeCompleted()) {

				bool success = goal.CheckIfChallengeSuccessfull();

				goal.NotifyChallengeCompleted(success);
				ChallengeManager.Instance.NotifyChallengeCompleted(success);
			}
		}
		

		
		private void OnChallengeStart() {
			
			if(goal != null) {
				goal.NotifyChallengeStart();

			}
		}
		
		private void OnChallengeEnd() {
			
			if(goal != null) {
				goal.NotifyChallengeEnd();

			}
		}
	}

}
