/*
 * Goal met when the snake holds at least snakeLength balls. During the challenge, each snake
 * length change re-raises progress so displays refresh.
 */
using UnityEngine;
using GameFramework.SimpleGame;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/SkinItem_ChallengeGoal_SnakeLength")]
    public class SkinItem_ChallengeGoal_SnakeLength : SkinItem_ChallengeGoalBase
    {

        public int snakeLength = 50;

        public override string GetProgressionText()
        {
            string scoreText = BallSnake.Instance.BallCount.ToString() + "/" + snakeLength;

            return scoreText;
        }

        public override bool CheckIfChallengeCompleted()
        {
            // Reads the live ball count, so the goal completes on the first check after the snake
            // reaches the length.
            return BallSnake.Instance.BallCount >= snakeLength;
        }

        public override string GetMissionText()
        {
            return ZHLocalization.GetString("Challenge_Mission_SnakeLength").Replace("XXX", snakeLength.ToString());
        }

        protected override void OnChallengeStart()
        {
            BallSnake.onSnakeLengthChange += OnSnakeLengthChange;
        }

        protected override void OnChallengeEnd()
        {
            BallSnake.onSnakeLengthChange -= OnSnakeLengthChange;
        }

        private void OnSnakeLengthChange() 
        {

            NotifyGoalProgress();
        }
    }
}
