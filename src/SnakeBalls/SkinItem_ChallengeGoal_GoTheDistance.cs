/*
 * Goal met once the snake's DistanceTraveled reaches the target distance. The distance is sampled
 * on each update while the challenge is in progress, and sampling stops once the goal is reached.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_GoTheDistance")]
	public class SkinItem_ChallengeGoal_GoTheDistance : SkinItem_ChallengeGoalBase {
		
		public float distance = 120;
		
		private float distanceRemaining;
		private bool challengeCompleted;
		private bool challengeInProgress;
		private float distanceTraveled;

		public override string GetProgressionText() {
			// Both values are truncated to whole meters, for example 37.8 of 120 shows "37m /
			// 120m".
			return ((int)distanceTraveled) + "m / " + ((int)distance) + "m";
		}
		
		public override bool CheckIfChallengeCompleted() {
			return distanceRemaining <= 0;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_GoTheDistance").Replace("XXX", ((int)distance).ToString());
		}
		
		protected override void OnChallengeStart() {
			challengeCompleted = false;
			challengeInProgress = true;
			distanceRemaining = distance;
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
			
			distanceTraveled = BallSnake.Instance.DistanceTraveled;
			// Completion is signalled by zeroing distanceRemaining, which is the value
			// CheckIfChallengeCompleted reads.
			if(distanceTraveled >= distance) {
				distanceRemaining = 0;
				challengeCompleted = true;
			}
			NotifyGoalProgress();
		}
		

	}
	 
}
