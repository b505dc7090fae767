/*
 * Goal met by killing blockCount blocks whose StartValue is at least blockValue. Block kills are
 * counted only between challenge start and end, and completion latches once the count reaches
 * zero.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_BreakBlock")]
	public class SkinItem_ChallengeGoal_BreakBlock : SkinItem_ChallengeGoalBase {
		

		public int blockValue = 50;
		public int blockCount = 1;

		/// <summary>
		/// Set to blockCount at challenge start and decremented for each qualifying kill.
		/// </summary>
		private int blockRemaining;
	
		private bool challengeCompleted;

		public override string GetProgressionText() {
			if(challengeCompleted) {
				return string.Empty;
			} else {
				string key;
				if(blockRemaining >= 2) {
					key = "Challenge_MissionProgression_BreakBlock";
				} else {
					key = "Challenge_MissionProgression_BreakBlock";
				}
				
				// XXX becomes the blocks still needed and YYY the minimum value, for example 2 and
				// 50.
				return ZHLocalization.GetString(key).Replace("XXX", blockRemaining.ToString()).Replace("YYY", blockValue.ToString());
			}
		}
	
		public override bool CheckIfChallengeCompleted() {
			return challengeCompleted;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_BreakBlocks").Replace("XXX", blockCount.ToString()).Replace("YYY", blockValue.ToString());
		}

		protected override void OnChallengeStart() {
			Block.onBlockKilled += OnBlockKilled;
			blockRemaining = blockCount;
			challengeCompleted = false;
		}
	
		protected override void OnChallengeEnd() {
			Block.onBlockKilled -= OnBlockKilled;

		}

		private void OnBlockKilled(Block block) {

			Debug.Log("OnBlockKilled:" + blockRemaining);

			if(challengeCompleted) {
				return;
			}
			// With blockValue 50, a block that started at 60 counts and one that started at 30
			// does not.
			if(block.StartValue >= blockValue) {
				blockRemaining--;

				// With blockCount 1, the first qualifying kill brings the count to 0 and completes
				// the goal. Later kills are ignored by the early return.
				if(blockRemaining <= 0) {
					challengeCompleted = true;
				}

				NotifyGoalProgress();
			}
		}
	}
}
