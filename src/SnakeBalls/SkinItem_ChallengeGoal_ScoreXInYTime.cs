/*
 * Timed goal won by reaching the target score before the timer runs out. Each update counts down,
 * and expiry marks the goal failed. Completion is reported either on success or on failure, and
 * OnChallengeCompleted then stops the countdown.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_ScoreXInYTime")]
	public class SkinItem_ChallengeGoal_ScoreXInYTime : SkinItem_ChallengeGoalBase {

		public int score = 100;
		public float time = 30;
		
		private float timeRemaining;
		private bool challengeCompleted;
		private bool challengeInProgress;
		private bool challengeFailed;

		public override string GetProgressionText() {
			string scoreText = GameFramework.SimpleGame.ScoreManager.Instance.Score.ToString() + "/" + score + " " + GetTimeInMinutesAndSeconds(timeRemaining);
			
			return scoreText;
		}
		
		public override bool CheckIfChallengeCompleted() {
		
			// True either when time ran out, which is a failure, or when the score reached the
			// target, which is a success.
			return challengeFailed || GameFramework.SimpleGame.ScoreManager.Instance.Score >= score;
		}
		
		public override bool CheckIfChallengeSuccessfull() {
			return !challengeFailed;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_ScoreXInYTime").Replace("XXX", score.ToString()).Replace("YYY", GetTimeInMinutesAndSeconds(time));
		}
		
		protected override void OnChallengeStart() {
			challengeFailed = false;
			challengeCompleted = false;
			challengeInProgress = true;
			timeRemaining = time;
		}
		
		protected override void OnChallengeEnd() {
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
			
			// With time 30, the goal fails once about 30 s of unpaused play have elapsed without
			// reaching the score.
			if(timeRemaining <= 0) {
				timeRemaining = 0;
				challengeCompleted = true;
				challengeFailed = true;        
			}
			NotifyGoalProgress();
		}
		
		
		
		/// <summary>
		/// Adds 0.99 s so partial seconds round up. For example, 12.4 becomes 13.39, which shows
		/// "00:13", and 90 shows "01:30".
		/// </summary>
		private string GetTimeInMinutesAndSeconds(float timeInSeconds) {
			System.TimeSpan t = System.TimeSpan.FromSeconds(timeInSeconds + 0.99f);
			
			string text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
			
			
			return text;
		}
	}
	 
}
