/*
 * Timed goal won by staying alive until the countdown reaches zero. Each update while in progress
 * subtracts the frame time and raises progress. Completion is always reported as success, because
 * the base success check is kept.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_SurviveDuringXTime")]
	public class SkinItem_ChallengeGoal_SurviveDuringXTime : SkinItem_ChallengeGoalBase {
		
		public float time = 120;
		
		private float timeRemaining;
		private bool challengeCompleted;
		private bool challengeInProgress;
		
		public override string GetProgressionText() {

			return GetTimeInMinutesAndSeconds(timeRemaining);
		}
		
		/// <summary>
		/// Completion depends only on the countdown reaching zero; losing balls does not count
		/// here.
		/// </summary>
		public override bool CheckIfChallengeCompleted() {
			return timeRemaining <= 0;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_SurviveDuringXTime").Replace("XXX", GetTimeInMinutesAndSeconds(time));
		}
		
		protected override void OnChallengeStart() {
			challengeCompleted = false;
			challengeInProgress = true;
			timeRemaining = time;
		}
		
		protected override void OnChallengeEnd() {
			challengeInProgress = false;
		}
		
		protected override void OnUpdateChallenge() {
			if(!challengeInProgress) {
				return;
			}
			
			if(challengeCompleted) {
				return;
			}
			
			timeRemaining -= Time.deltaTime;
			
			// Clamped at 0 so the display stops at "00:00", and the goal is flagged completed to
			// stop further ticking.
			if(timeRemaining <= 0) {
				timeRemaining = 0;
				challengeCompleted = true;
				
			}
			NotifyGoalProgress();
		}
		
		
		
		/// <summary>
		/// Adds 0.99 s so partial seconds round up. For example, 119.2 becomes 120.19, which shows
		/// "02:00".
		/// </summary>
		private string GetTimeInMinutesAndSeconds(float timeInSeconds) {
			System.TimeSpan t = System.TimeSpan.FromSeconds(timeInSeconds + 0.99f);
			
			string text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
			
			
			return text;
		}
	}
	 
}
