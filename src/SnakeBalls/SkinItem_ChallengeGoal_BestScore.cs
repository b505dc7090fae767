/*
 * Goal that shows the current score as progression and never completes, since it keeps the base
 * check. It re-raises progress on every score change between challenge start and end.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_BestScore")]
	public class SkinItem_ChallengeGoal_BestScore : SkinItem_ChallengeGoalBase {
	
		public bool hideZeroScore = true;
		
		public override string GetProgressionText() {
			int score = GameFramework.SimpleGame.ScoreManager.Instance.Score;
			
			string text;
			// With the default hideZeroScore, a score of 0 or less yields an empty string, which
			// hides the counter.
			if(score <= 0 && hideZeroScore) {
				text = string.Empty;
			} else {
				text = score.ToString ();
			}
			
			return text;
		}
		
		protected override void OnChallengeStart() {
			GameFramework.SimpleGame.ScoreManager.onScoreChange += OnScoreChange;
		}
		
		protected override void OnChallengeEnd() {
			GameFramework.SimpleGame.ScoreManager.onScoreChange -= OnScoreChange;
		}
		
		private void OnScoreChange() {
			
			Debug.Log ("OnScoreChange");
			NotifyGoalProgress();
		}
	
	}
}
