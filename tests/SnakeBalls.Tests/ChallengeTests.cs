/*
 * Drives challenge mode through the real pages and game singletons: the list, its pop-up, the two
 * start pages, every goal type's success and failure, dying, and leaving the mode. StartFromList
 * follows the player's taps. Begin skips the list by writing ChallengeManager.curChallengeGoalData
 * before StartCustomChallenge(7), so each goal test runs as challenge index 7 with its own
 * numbers. Crash and BreakBlock produce the two game events the goals react to, and the tests
 * judge the result only by the Counter and Hint texts and the completion save. Begin boots afresh
 * each time, so no goal section inherits the previous section's round or saved completion.
 */
using GameFramework;
using GameFramework.SimpleGame;
using SnakeBalls.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GoalType = ChanllengeGoalData.GoalType;

namespace SnakeBalls.Tests
{
    /// Challenge mode (issue 7): the list, the pop-up, the start, the nine goal types, dying and leaving.
    public class ChallengeTests
    {
        /// <summary>
        /// The exact texts the hint shows on success and on failure; an empty hint means the round
        /// is still undecided, which the tests check after partial progress.
        /// </summary>
        const string Won = "挑战成功！", Lost = "挑战失败";

        /// The player's way in: start page, challenge list, the challenge's pop-up, its Start, then the
        /// challenge start page's Start.
        static void StartFromList(int index)
        {
            Play.Tap("Challenge");
            // "#" plus a number addresses a list child by position, so the index is zero-based:
            // index 11 is challenge 12, as AssertList's title check shows.
            Play.Tap("List/Scroll/Content/#" + index);
            Play.Tap("PopUp/Window/Start");
            // Half a second lets the change to the challenge start page finish, so the next tap
            // finds that page's Start button.
            StandIn.Wait(0.5f);
            Play.Tap("Start");
        }

        /// A fresh launch, then challenge 8 (index 7) started with the given goal data, which GameView.Start
        /// reads to join the goal to the progress counter and the completion checker.
        static T Begin<T>(GoalType type, float d0, float d1 = 0, float d2 = 0) where T : SkinItem_ChallengeGoalBase
        {
            Play.Boot();
            // The numbers go in order d0, d1, d2, and unused ones stay 0; for example BreakBlock
            // with 2 and 10 makes the counter ask for 2 blocks of value 10 or more. Because Begin
            // boots first, a completion saved by an earlier section is gone and each unsaved check
            // below is meaningful.
            ChallengeManager.curChallengeGoalData = new ChanllengeGoalData.GoalData { goalType = type, data = new[] { d0, d1, d2 }, mission = "" };
            ChallengeManager.Instance.StartCustomChallenge(7);
            StandIn.Wait(0.5f);
            Play.Tap("Start");
            // Finding a component of the expected subclass proves the goal type was mapped to the
            // right goal; the test fails here if it was not.
            var goal = GameView.Instance.GetComponentInChildren<T>();
            Assert.NotNull(goal);
            return goal;
        }

        /// <summary>
        /// Both read the visible UI text, so assertions check what the player sees rather than
        /// internal counters.
        /// </summary>
        static string Hint => GameView.Instance.chanllengeHintText.text;
        static string Counter => Kit.Find("SkinItemApplicator_ChallengeProgressionCounter").GetComponent<Text>().text;

        /// The head runs into a block as Block_Collider makes it, until the snake is empty.
        static void Crash()
        {
            // Value 999 makes the block outlast any snake, so the loop only ends once BallCount
            // reaches zero.
            var block = BlockFactory.Instance.CreateBlock();
            block.transform.position = new Vector3(0, -50, 0);
            block.StartValue = 999;
            while (BallSnake.Instance.BallCount > 0)
            {
                var head = BallSnake.Instance.MainBall;
                // Both sides are hit, as a real collision would do, so the ball loss and the
                // block's damage both happen.
                head.Hit(block);
                block.Hit(head);
            }
            // One frame lets the game react to the empty snake, ending the round or, for DieQuick,
            // completing the goal.
            StandIn.Frame();
        }

        /// Kills a block that started at `value`, as the last hit on it does.
        static void BreakBlock(int value)
        {
            var block = BlockFactory.Instance.CreateBlock();
            block.transform.position = new Vector3(0, -50, 0);
            // StartValue is what the BreakBlock goal compares with its threshold: with a threshold
            // of 10, a block started at 9 does not count, while 10 and 12 do.
            block.StartValue = value;
            block.Kill();
            // The counter is refreshed only after a frame, so assertions follow this call.
            StandIn.Frame();
        }

        /// <summary>
        /// An index of -1 expects the list with the pop-up shut; any other index expects it open
        /// with a two-digit, one-based title, so 31 gives "挑战 32".
        /// </summary>
        static void AssertList(int popUpIndex)
        {
            Assert.Equal(UISceneManager.SceneName.ChanllengeView, Play.Page);
            var popUp = ChallengePopUpManager.Instance.popUp;
            Assert.Equal(popUpIndex >= 0, popUp.IsOpen);
            if (popUpIndex >= 0)
                Assert.Equal("挑战 " + (popUpIndex + 1).ToString("00"), popUp.popUpTitle.text);
        }

        [Fact]
        public void ListShowsFiftyChallengesDimsCompletedOnesAndScrollsToTheLastOne()
        {
            // Boot returns the save location; relaunching with it keeps the completion marked
            // between the two boots.
            string data = Play.Boot();
            // Index 7 is challenge 8, whose list block is then dimmed to alpha 0.5 while its
            // neighbour at index 6 stays opaque.
            ChallengeCompletionSave.SetChallengeCompleted(7);
            Play.Boot(data);
            Play.Tap("Challenge");
            StandIn.Frame();

            Assert.Equal(UISceneManager.SceneName.ChanllengeView, Play.Page);
            var content = Kit.Find("List/Scroll/Content").transform;
            Assert.Equal(50, content.childCount);
            Assert.Equal("1", content.GetChild(0).GetComponent<ChallengeBlock>().valueTextComponent.text);
            Assert.Equal("50", content.GetChild(49).GetComponent<ChallengeBlock>().valueTextComponent.text);
            Assert.Equal(0.5f, content.GetChild(7).GetComponent<Image>().color.a);
            Assert.Equal(1f, content.GetChild(6).GetComponent<Image>().color.a);
            // Rows of three: challenge 8 is in the row that starts at index 6.
            Assert.Equal(1 - 6 / 49f, Kit.Find("List/Scroll").GetComponent<ScrollRect>().verticalNormalizedPosition, 4);
            Play.NoErrors();
        }

        [Fact]
        public void TappingAChallengeOpensItsPopUpWithItsNumbersAndCloseShutsIt()
        {
            Play.Boot();
            Play.Tap("Challenge");
            // Index 31 opens the pop-up for challenge 32, whose text names 750 points in 30
            // seconds.
            Play.Tap("List/Scroll/Content/#31");
            AssertList(31);
            var popUp = ChallengePopUpManager.Instance.popUp;
            Assert.Equal("在30秒内得到750分", popUp.popUpContent.text);
            Assert.Equal("开始挑战", popUp.startText.text);

            Play.Tap("PopUp/Window/Close");
            StandIn.Wait(0.3f);
            // After the 0.2 s shrink both the window and its mask are inactive.
            Assert.False(popUp.popPopWindow.activeSelf);
            Assert.False(popUp.popPopMask.activeSelf);

            Play.Tap("List/Scroll/Content/#0");
            // Reopening on another challenge replaces the text with that challenge's goal.
            Assert.Equal("击碎3个数值不小于5的方块", popUp.popUpContent.text);
            // Closed and opened again before the 0.2 s shrink ends: the window stays open.
            Play.Tap("PopUp/Window/Close");
            Play.Tap("List/Scroll/Content/#0");
            StandIn.Wait(0.3f);
            Assert.True(popUp.popPopWindow.activeSelf);
            Play.NoErrors();
        }

        [Fact]
        public void PopUpStartRestartsInChallengeModeAndItsStartPageBeginsTheGoal()
        {
            Play.Boot();
            // The speed is recorded before the challenge so the later check can show that starting
            // the challenge added exactly 1.
            float speed = BallMovementManager.Instance.GetInitialSpeed();
            Play.Tap("Challenge");
            Play.Tap("List/Scroll/Content/#17");
            Play.Tap("PopUp/Window/Start");
            StandIn.Wait(0.5f);
            // Tapping the pop-up's Start turns on the challenge flag and moves to the challenge
            // start page, whose title names challenge 18's goal.
            Assert.True(ChallengeManager.CustomChallengeModel);
            Assert.Equal(UISceneManager.SceneName.ChanllengeStartView, Play.Page);
            Assert.Equal("坚持存活45秒", UISceneManager.Instance.GetCurSceneObj().GetComponent<ChanllengeStartView>().titleText.text);

            Play.Tap("Start");
            StandIn.Frame();
            Assert.Equal(UISceneManager.SceneName.GameView, Play.Page);
            Assert.True(Game.Instance.IsGameStarted);
            Assert.NotNull(GameView.Instance.GetComponentInChildren<SkinItem_ChallengeGoal_SurviveDuringXTime>());
            // Challenge 18 is a 45-second survival goal, so the counter starts at 00:45 and reads
            // 00:44 one second later.
            Assert.Equal("00:45", Counter);
            Assert.False(GameView.Instance.ScoreText.gameObject.activeSelf);
            // A challenge round starts with 100 balls, no ball pickups and the raised speed, while
            // the score text is hidden.
            Assert.Equal(100, BallSnake.Instance.BallCount);
            Assert.True(SpawnManager.Instance.disableBallItem);
            Assert.Equal(speed + 1, BallMovementManager.Instance.GetInitialSpeed());
            StandIn.Wait(1);
            Assert.Equal("00:44", Counter);
            Play.NoErrors();
        }

        [Fact]
        public void WinningAChallengeSavesItClearsTheFieldAndReturnsToTheListMarked()
        {
            Play.Boot();
            StartFromList(11);
            // Two seconds let blocks spawn, so the later Empty check shows that winning cleared
            // them.
            StandIn.Wait(2);
            Assert.Equal("0/50", Counter);
            Assert.NotEmpty(BlockManager.Instance.Blocks);

            // Challenge 12 asks for 50 points, shown as 0/50, so adding 50 in one call completes
            // it on the next frame.
            ScoreManager.Instance.AddScoreT(50, null);
            StandIn.Frame();
            Assert.Equal(Won, Hint);
            Assert.True(ChallengeCompletionSave.GetChallengeCompleted(11));
            Assert.Empty(BlockManager.Instance.Blocks);
            Assert.False(ChallengeManager.Instance.spawner.enabled);

            // 3.5 s after the win the list returns with its pop-up shut; challenge 12 is dimmed
            // and the list scrolls to the row starting at index 9.
            StandIn.Wait(3.5f);
            AssertList(-1);
            Assert.True(ChallengeManager.CompletedChallenge);
            Assert.Equal(0.5f, Kit.Find("List/Scroll/Content/#11").GetComponent<Image>().color.a);
            Assert.Equal(1 - 9 / 49f, Kit.Find("List/Scroll").GetComponent<ScrollRect>().verticalNormalizedPosition, 4);
            Play.NoErrors();
        }

        [Fact]
        public void DyingInAChallengeGoesThroughTheEndPageToItsPopUpAndBackLeavesChallengeMode()
        {
            Play.Boot();
            StartFromList(0);
            // Challenge 1 is still undecided when the snake empties, so the round ends on the end
            // page with its revive offer.
            Crash();
            Assert.Equal(UISceneManager.SceneName.EndView, Play.Page);
            Assert.True(Kit.Find("Revive/Revive").activeInHierarchy);

            // Five seconds on the end page without a choice return to the list with the same
            // challenge's pop-up open and nothing saved.
            StandIn.Wait(5);
            AssertList(0);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(0));
            Play.Tap("PopUp/Window/Close");
            Play.Tap("Back");
            StandIn.Frame();
            // Leaving the list by Back switches challenge mode off.
            Assert.False(ChallengeManager.CustomChallengeModel);
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Play.Tap("Shop");
            Play.Tap("Back");
            StandIn.Wait(0.5f);
            // After visiting the Shop, a normal round must carry no challenge completion checker,
            // proving the mode left no trace.
            Play.Tap("SnakeStart");
            Assert.Null(GameView.Instance.GetComponentInChildren<SkinItemApplicator_ChallengeCompletionChecker>());
            Play.NoErrors();
        }

        [Fact]
        public void ChallengeRedDotClearsOnceEveryChallengeIsDone()
        {
            string data = Play.Boot();
            // Challenges 1 to 49 are marked done and challenge 50 is not, so after the relaunch
            // the red dot must still show.
            for (int i = 0; i < 49; i++)
                ChallengeCompletionSave.SetChallengeCompleted(i);
            Play.Boot(data);
            Assert.True(UISceneManager.Instance.GetCurSceneObj().GetComponent<StartView>().chanllengeRedDot.activeSelf);

            StartFromList(49);
            // A distance of 1 lets challenge 50's travel goal complete within the one-second wait.
            GameView.Instance.GetComponentInChildren<SkinItem_ChallengeGoal_TravelXInYTime>().distance = 1;
            StandIn.Wait(1);
            Assert.Equal(Won, Hint);

            // Relaunching with the same save shows the red dot cleared once all 50 are done.
            Play.Boot(data);
            Assert.False(UISceneManager.Instance.GetCurSceneObj().GetComponent<StartView>().chanllengeRedDot.activeSelf);
            Play.NoErrors();
        }

        /// BreakBlock, SnakeLength, Score, BestScore (built as a Score goal) and GoTheDistance: no
        /// completion below the target, success on it; an empty snake first ends the round unsaved.
        [Fact]
        public void CountingGoalsSucceedOnTheirTargetAndFailWhenTheSnakeRunsOut()
        {
            Begin<SkinItem_ChallengeGoal_BreakBlock>(GoalType.BreakBlock, 2, 10);
            Assert.Equal("还需击碎2个10以上的方块", Counter);
            BreakBlock(9);
            BreakBlock(10);
            Assert.Equal("还需击碎1个10以上的方块", Counter);
            Assert.Equal("", Hint);
            BreakBlock(12);
            Assert.Equal(Won, Hint);
            Assert.True(ChallengeCompletionSave.GetChallengeCompleted(7));

            Begin<SkinItem_ChallengeGoal_SnakeLength>(GoalType.SnakeLength, 8);
            // The crash empties the snake (0/8), and the revive restores 5 balls; 2 more give 7/8
            // with no result, and the eighth completes the goal.
            Crash();
            Assert.Equal("0/8", Counter);
            Play.Tap("Revive/Revive");
            StandIn.Frame();
            Assert.Equal("5/8", Counter);
            BallSnake.Instance.Give(2);
            StandIn.Frame();
            Assert.Equal("7/8", Counter);
            Assert.Equal("", Hint);
            BallSnake.Instance.Give(1);
            StandIn.Frame();
            Assert.Equal(Won, Hint);

            // Both types must build the Score goal and behave the same: 29 of 30 points is
            // undecided, and the thirtieth point wins.
            foreach (var type in new[] { GoalType.Score, GoalType.BestScore })
            {
                Begin<SkinItem_ChallengeGoal_Score>(type, 30, 1);
                ScoreManager.Instance.AddScoreT(29, null);
                StandIn.Frame();
                Assert.Equal("29/30", Counter);
                Assert.Equal("", Hint);
                ScoreManager.Instance.AddScoreT(1, null);
                StandIn.Frame();
                Assert.Equal(Won, Hint);
            }

            Begin<SkinItem_ChallengeGoal_GoTheDistance>(GoalType.GoTheDistance, 3, 1);
            // A GoTheDistance round starts with a single ball and completes by itself within 1.5
            // s.
            Assert.Equal(1, BallSnake.Instance.BallCount);
            Assert.Equal("", Hint);
            StandIn.Wait(1.5f);
            Assert.Equal(Won, Hint);

            Begin<SkinItem_ChallengeGoal_GoTheDistance>(GoalType.GoTheDistance, 3, 1);
            // Emptying the snake before the distance is covered ends the round with an empty hint
            // and no saved completion.
            Crash();
            StandIn.Wait(1);
            Assert.True(Game.Instance.IsGameOver);
            Assert.Equal("", Hint);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(7));
            Play.NoErrors();
        }

        /// SurviveDuringXTime, DieQuick, ScoreXInYTime and TravelXInYTime: success within the time,
        /// failure when it runs out (DieQuick: dying is the goal; SurviveDuringXTime: dying fails).
        [Fact]
        public void TimedGoalsSucceedInTimeAndFailWhenTheTimeRunsOut()
        {
            Begin<SkinItem_ChallengeGoal_SurviveDuringXTime>(GoalType.SurviveDuringXTime, 2, 20);
            // At 1.5 s of a 2-second survival goal nothing is decided yet; by 2.1 s it has
            // succeeded.
            StandIn.Wait(1.5f);
            Assert.Equal("", Hint);
            StandIn.Wait(0.6f);
            Assert.Equal(Won, Hint);
            Begin<SkinItem_ChallengeGoal_SurviveDuringXTime>(GoalType.SurviveDuringXTime, 2, 20);
            // Dying before the time is up ends the round as game over and shows no result text.
            Crash();
            StandIn.Wait(2.5f);
            Assert.True(Game.Instance.IsGameOver);
            Assert.Equal("", Hint);

            Begin<SkinItem_ChallengeGoal_DieQuick>(GoalType.DieQuick, 2, 6);
            // The counter shows the 6 balls still to lose and the 2 seconds left.
            Assert.Equal("剩余6个球 00:02", Counter);
            Crash();
            // Here emptying the snake is the goal, so the round is won rather than ended.
            Assert.False(Game.Instance.IsGameOver);
            Assert.Equal(Won, Hint);
            Assert.True(ChallengeCompletionSave.GetChallengeCompleted(7));

            Begin<SkinItem_ChallengeGoal_DieQuick>(GoalType.DieQuick, 1, 6);
            // After 1.1 s of a 1-second limit the goal fails unsaved, and 3.5 s later the list
            // reopens on the same challenge's pop-up.
            StandIn.Wait(1.1f);
            Assert.Equal(Lost, Hint);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(7));
            StandIn.Wait(3.5f);
            AssertList(7);

            Begin<SkinItem_ChallengeGoal_ScoreXInYTime>(GoalType.ScoreXInYTime, 2, 500);
            // ScoreXInYTime makes the snake invincible, so only the time limit can end it; 500
            // points within 2 s win, and no points within 1 s lose.
            Assert.True(BallMovementManager.Instance.Invincible);
            ScoreManager.Instance.AddScoreT(500, null);
            StandIn.Frame();
            Assert.Equal(Won, Hint);
            Begin<SkinItem_ChallengeGoal_ScoreXInYTime>(GoalType.ScoreXInYTime, 1, 500);
            StandIn.Wait(1.1f);
            Assert.Equal(Lost, Hint);

            // Three units of distance are covered within 1.5 s of a 2-second limit, while 500
            // units cannot be covered in 1 s.
            Begin<SkinItem_ChallengeGoal_TravelXInYTime>(GoalType.TravelXInYTime, 2, 3);
            StandIn.Wait(1.5f);
            Assert.Equal(Won, Hint);
            Begin<SkinItem_ChallengeGoal_TravelXInYTime>(GoalType.TravelXInYTime, 1, 500);
            StandIn.Wait(1.1f);
            Assert.Equal(Lost, Hint);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(7));
            Play.NoErrors();
        }
    }
}
