/*
 * Timed goal won by losing every ball before the timer runs out. While it is active, death does
 * not end the game. Each update counts the timer down, and reaching zero marks the goal failed.
 * The completion checker then sees completion, reads success as "not failed", and reports back
 * through OnChallengeCompleted, which stops further ticking.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_DieQuick")]
	public class SkinItem_ChallengeGoal_DieQuick : SkinItem_ChallengeGoalBase {
		
		public float time = 30;

		private float timeRemaining;
		private bool challengeCompleted;
		private bool challengeInProgress;
		private bool challengeFailed;

		public override string GetProgressionText() {
			string bestScore = ZHLocalization.GetString("Challenge_MissionProgression_DieQuick").Replace("XXX", BallSnake.Instance.BallCount.ToString());
		
			return bestScore + " " + GetTimeInMinutesAndSeconds(timeRemaining);
		}
		
		public override bool CheckIfChallengeCompleted() {
		
			// Completes on either outcome: the timer expired, or the snake has no balls left.
			return challengeFailed || BallSnake.Instance.BallCount <= 0;
		}
		
		public override bool CheckIfChallengeSuccessfull() {
			return !challengeFailed;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_DieQuick").Replace("XXX", GetTimeInMinutesAndSeconds(time));
		}
		
		protected override void OnChallengeStart() {
			challengeFailed = false;
			challengeCompleted = false;
			challengeInProgress = true;
			timeRemaining = time;

			// Without this, dying would end the game instead of completing the challenge. It is
			// reset in OnChallengeEnd.
			BallMovementManager.Instance.disableGameOverAtDeath = true;

		}
		
		protected override void OnChallengeEnd() {
			BallMovementManager.Instance.disableGameOverAtDeath = false;
			challengeInProgress = false;
		}
		
		protected override void OnChallengeCompleted(bool success) {
			
			challengeCompleted = true;
		}
		
		protected override void OnUpdateChallenge() {
			if(!challengeInProgress) {
				return;
			}
			
			if(challengeCompleted) {
				return;
			}
			
			timeRemaining -= Time.deltaTime;
			
			// The timer is clamped at 0 and the goal marked both completed and failed, so the next
			// check reports a failure.
			if(timeRemaining <= 0) {
				timeRemaining = 0;
				challengeCompleted = true;
				challengeFailed = true;        
			}
			NotifyGoalProgress();
		}
		
		
		
		/// <summary>
		/// Adds 0.99 s so partial seconds round up. For example, 29.3 becomes 30.29, which shows
		/// "00:30", and 0 shows "00:00". Only the minutes and seconds parts are printed, so an hour
		/// or more is not shown.
		/// </summary>
		private string GetTimeInMinutesAndSeconds(float timeInSeconds) {
			System.TimeSpan t = System.TimeSpan.FromSeconds(timeInSeconds + 0.99f);
			
			string text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
			
			
			return text;
		}
	}
	 
}
