/*
 * Goal met when the score reaches the target. Between challenge start and end, each score change
 * re-raises progress so displays refresh.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_Score")]
	public class SkinItem_ChallengeGoal_Score : SkinItem_ChallengeGoalBase {
		
		public int score = 10;
		
		public override string GetProgressionText() {
			// For example, a score of 7 with target 10 gives "7/10".
			string scoreText = GameFramework.SimpleGame.ScoreManager.Instance.Score.ToString() + "/" + score;
			
			return scoreText;
		}
		
		public override bool CheckIfChallengeCompleted() {
			return GameFramework.SimpleGame.ScoreManager.Instance.Score >= score;
		}
		
		public override string GetMissionText() {
			return ZHLocalization.GetString("Challenge_Mission_Score").Replace("XXX", score.ToString());
		}
		
		protected override void OnChallengeStart() {
			GameFramework.SimpleGame.ScoreManager.onScoreChange += OnScoreChange;
		}
		
		protected override void OnChallengeEnd() {
			GameFramework.SimpleGame.ScoreManager.onScoreChange -= OnScoreChange;
		}
		
		private void OnScoreChange() {
			
			NotifyGoalProgress();
		}
	}
}
