/*
 * Plays rounds through the booted scene: each test boots through Play, taps buttons by name, steps
 * frames with StandIn and reads the game's singletons to check what happened. Most tests start a
 * round with the snake button and then clear the field, so the blocks, ball items and bars a test
 * places itself are the only ones the head can meet. Timing helpers count 60 frames to a second of
 * game time. Most tests end with Play.NoErrors, which fails on any exception game code threw since
 * the boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework;
using GameFramework.SimpleGame;
using SnakeBalls.Scenes;
using UniGameMode;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace SnakeBalls.Tests
{
    /// A round from start to death (issue 4), played through the real scene.
    public class GameplayTests
    {
        /// <summary>
        /// Read anew on each use, so once the head ball is spent this names the ball that took its
        /// place; the steered-hit test relies on this when it waits for Head to change.
        /// </summary>
        static Ball Head => BallSnake.Instance.MainBall;
        static GameView View => GameView.Instance;

        /// <summary>
        /// Play.Tap already steps one frame after the tap, so the round has run one frame when this
        /// returns.
        /// </summary>
        static void StartRound()
        {
            // With no argument the boot uses a new temp folder, so nothing saved by an earlier
            // test carries over.
            Play.Boot();
            Play.Tap("SnakeStart");
        }

        /// Steps frames until the condition holds; fails after the given seconds of game time.
        static void Until(Func<bool> condition, float seconds, string what)
        {
            // Gives at most seconds * 60 frames, e.g. 2 seconds allows 120, and stops early once
            // the condition holds; the condition is read once more for the assert, so a condition
            // met on the last frame still passes.
            for (int i = 0; i < seconds * 60 && !condition(); i++) StandIn.Frame();
            Assert.True(condition(), what);
        }

        /// Stops the spawner and sends the field back to its pools, so a test lays out its own.
        static void ClearField()
        {
            // The spawner is stopped first so nothing new appears while the field is emptied; the
            // items go back to their pools, so a factory may hand the same objects out again.
            Spawner.Instance.enabled = false;
            foreach (var item in Field<SpawnItem>()) item.DestroyPoolInstance();
        }

        /// A block as the spawner makes it, dy above the head; its value does not tick.
        static Block PlaceBlock(int value, float dy, bool fury = false)
        {
            var block = fury ? FuryBlockFactory.Instance.CreateBlock() : BlockFactory.Instance.CreateBlock();
            // Without this the block's value would keep ticking up, about 10 a second, as the
            // value test below measures.
            block.GetComponent<BlockValueAnimator>().enabled = false;
            block.StartValue = value;
            // Same x as the head and dy above its centre at z 0, so the climbing head runs
            // straight into it.
            block.transform.position = new Vector3(Head.transform.position.x, Head.transform.position.y + dy, 0);
            return block;
        }

        /// A finger pressed at mid-screen that moves dx pixels over the given frames, then stays down.
        static void Drag(float dx, int frames)
        {
            // The first frame registers the touch at its start point before any movement, so the
            // whole dx counts as drag.
            StandIn.Press(new Vector2(540, 1500));
            StandIn.Frame();
            for (int i = 1; i <= frames; i++)
            {
                // Equal steps: dx 300 over 30 frames moves 10 pixels a frame and ends at x 840.
                // The finger stays down; callers release it when needed.
                StandIn.Press(new Vector2(540 + dx * i / frames, 1500));
                StandIn.Frame();
            }
        }

        /// The live blocks, ball items and bars.
        static T[] Field<T>() => GameObject.Find("ObjectRoot").GetComponentsInChildren<T>();

        /// <summary>
        /// Coins added after the boot but before the tap must show on the game page; a restart
        /// after scoring must bring back score 0 and five balls.
        /// </summary>
        [Fact]
        public void TheSnakeButtonAndAReplayStartARoundAtScoreZeroWithTheCoinsShown()
        {
            Play.Boot();
            PrefData.AddCoins(7);
            Play.Tap("SnakeStart");
            Assert.Equal(UISceneManager.SceneName.GameView, Play.Page);
            Assert.True(Game.Instance.IsGameStarted);
            Assert.Equal(0, ScoreManager.Instance.Score);
            Assert.Equal("7", View.coinText.text);
            float y = Head.transform.position.y;
            // With the starting speed of 5 checked in the speed test below, one second of climbing
            // should cover well over 3 units.
            StandIn.Wait(1);
            Assert.True(Head.transform.position.y > y + 3, "the snake climbs");

            // A nonzero score before the restart makes the reset to zero visible.
            ScoreManager.Instance.AddScoreT(4, null);
            UISceneManager.Instance.Restart();
            StandIn.Wait(0.1f);
            Assert.Equal(UISceneManager.SceneName.GameView, Play.Page);
            Assert.True(Game.Instance.IsGameStarted);
            Assert.Equal(0, ScoreManager.Instance.Score);
            Assert.Equal(5, BallSnake.Instance.BallCount);
            Play.NoErrors();
        }

        /// <summary>
        /// Best score 149 must leave the button dead; 150 must open the ball-mode page.
        /// </summary>
        [Fact]
        public void TheBallModeButtonOpensItsPageOnlyFromABestScoreOf150()
        {
            // The folder is kept so each later boot reads the best score saved there.
            string data = Play.Boot();
            ScoreManager.Instance.AddScoreT(149, null);
            Play.Boot(data);
            // StandIn.Tap returns false when nothing takes the tap, and the page stays on the
            // start view.
            Assert.False(StandIn.Tap(Kit.Find("BallStart")));
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);

            // The boot above put the score back to 0, so this makes the score 150 and the best
            // rises from 149 to 150.
            ScoreManager.Instance.AddScoreT(150, null);
            Play.Boot(data);
            Play.Tap("BallStart");
            Assert.Equal(UISceneManager.SceneName.GameView2, Play.Page);
            Play.NoErrors();
        }

        /// <summary>
        /// A drag right moves the head right; a long drag left pins it at the left limit, with the
        /// body in line behind it and the camera trailing.
        /// </summary>
        [Fact]
        public void ADragSteersTheHeadWithinTheFieldWhileTheBodyAndCameraFollow()
        {
            StartRound();
            ClearField();
            var camera = Camera.main.transform;
            // The camera's lead over the head is taken before any movement to compare with at the
            // end.
            float offset = camera.position.y - Head.transform.position.y;
            Drag(300, 30);
            StandIn.Wait(0.5f);
            float x = Head.transform.position.x;
            Assert.True(x > 1.5f, "the head moved right: " + x);
            // 1080 pixels left over 120 frames and a second more leave the head pressed against
            // its left limit, -HorizontalAmplitudeMax, checked to two decimals.
            Drag(-1080, 120);
            StandIn.Wait(1);
            StandIn.Release();
            Assert.Equal(-BallMovementManager.Instance.HorizontalAmplitudeMax, Head.transform.position.x, 2);

            var balls = BallSnake.Instance.Balls;
            // Each ball must be lower than the one ahead of it and within 0.01 of
            // BallSnake.spacing from it.
            for (int i = 1; i < balls.Count; i++)
            {
                Assert.True(balls[i].transform.position.y < balls[i - 1].transform.position.y, "ball " + i + " follows");
                Assert.InRange(Vector3.Distance(balls[i].transform.position, balls[i - 1].transform.position), BallSnake.Instance.spacing - 0.01f, BallSnake.Instance.spacing + 0.01f);
            }
            // The camera climbs with the head, a little behind it (smoothed).
            Assert.InRange(camera.position.y - Head.transform.position.y, offset - 3, offset);
            Play.NoErrors();
        }

        /// <summary>
        /// In distance mode the speed starts at verticalSpeed and reaches verticalSpeedMax once the
        /// head passes maxSpeedDistance.
        /// </summary>
        [Fact]
        public void TheClimbSpeedRisesWithTheDistanceUpToItsMaximum()
        {
            StartRound();
            ClearField();
            var movement = BallMovementManager.Instance;
            movement.ballSpeedMode = EBallSpeedMode.ByDistance;
            // A maximum distance of 30 means climbing to 35 is past it, so the speed must be at
            // its top.
            movement.speedByBallDistanceInfos.maxSpeedDistance = 30;
            StandIn.Wait(0.5f);
            float slow = Head.movementController.VerticalVelocity;
            Until(() => Head.transform.position.y > 35, 10, "the head climbs 35");
            StandIn.Wait(0.5f);
            // Precision 0 compares whole numbers only, allowing for the speed still easing.
            Assert.Equal(movement.verticalSpeed, slow, 0);
            Assert.Equal(movement.verticalSpeedMax, Head.movementController.VerticalVelocity, 0);
            Play.NoErrors();
        }

        /// <summary>
        /// The expected speeds: 5 at score 0, 9 at 249 points, 15 at 1249; points scored during a
        /// fury do not count, and a fury multiplies the speed by 1.5 while it lasts.
        /// </summary>
        [Fact]
        public void TheSpeedFollowsTheScoreWithoutFuryPointsOrTheBallCount()
        {
            StartRound();
            ClearField();
            var movement = BallMovementManager.Instance;
            Assert.Equal(5, movement.VerticalSpeed);
            ScoreManager.Instance.AddScoreT(249, null);
            Assert.Equal(9, movement.VerticalSpeed, 3);
            FuryManager.Instance.StartFury();
            // These 500 fury points leave the score-based speed at 9, so the result is only the
            // fury factor, 9 * 1.5 = 13.5.
            ScoreManager.Instance.AddScoreT(500, null);
            Assert.Equal(9 * 1.5f, movement.VerticalSpeed, 3);
            FuryManager.Instance.StopFury();
            Assert.Equal(9, movement.VerticalSpeed, 3);
            // 249 + 1000 points scored outside a fury give 15.
            ScoreManager.Instance.AddScoreT(1000, null);
            Assert.Equal(15, movement.VerticalSpeed, 3);

            // In ball-count mode the test expects 5.5 with the starting five balls and 10 after 45
            // more are given.
            movement.ballSpeedMode = EBallSpeedMode.ByBallCount;
            Assert.Equal(5 + 10 * 0.05f, movement.VerticalSpeed, 3);
            BallSnake.Instance.Give(45);
            Assert.Equal(10, movement.VerticalSpeed, 3);
        }

        /// <summary>
        /// An item put 2 units above the head is taken within two seconds; the snake grows by the
        /// item's value and the counter sits on the head.
        /// </summary>
        [Fact]
        public void ABallItemGrowsTheSnakeByItsValueAndTheHeadCounterFollows()
        {
            StartRound();
            ClearField();
            var item = BallItemFactory.Instance.CreateBallItem();
            item.transform.position = Head.transform.position + new Vector3(0, 2, 0);
            int value = item.Value;
            Assert.InRange(value, SpawnManager.Instance.minBallValue, SpawnManager.Instance.maxBallValue);
            // The item is sent back to its pool when the head takes it, which this flag shows.
            Until(() => item.PoolInstanceIsDestroyed, 2, "the head takes the item");
            Assert.Equal(5 + value, BallSnake.Instance.BallCount);
            // One more frame lets the counter catch up with the new count.
            StandIn.Frame();
            var counter = GameObject.Find("BallCounter").GetComponent<BallSnake_BallCounter>();
            // The counter shows one less than the count: an item of 3 gives 8 balls and the text
            // "7".
            Assert.Equal((5 + value - 1).ToString(), counter.valueTextComponent.text);
            Assert.Equal(Head.transform.position, counter.transform.position);
            Play.NoErrors();
        }

        /// <summary>
        /// A block of 3 placed 3 units above the head: each frame of contact must keep score and
        /// ball count in step with what the block has lost.
        /// </summary>
        [Fact]
        public void EachContactTakesOneFromTheBlockAndOneBallAndScoresOneUntilItBreaks()
        {
            StartRound();
            ClearField();
            var block = PlaceBlock(3, 3);
            Until(() => block.HasBeenHit, 2, "the head meets the block");
            while (!block.PoolInstanceIsDestroyed)
            {
                // E.g. a block showing 1 has lost 2, so the score must be 2 and the snake must
                // have 3 balls; the head must stay under the block all along.
                int taken = 3 - block.Value;
                Assert.Equal(taken, ScoreManager.Instance.Score);
                Assert.Equal(5 - taken, BallSnake.Instance.BallCount);
                Assert.True(Head.transform.position.y < block.BottomY, "the head stays below the block");
                StandIn.Frame();
            }
            // After the break: 3 points and 5 - 3 = 2 balls.
            Assert.Equal(3, ScoreManager.Instance.Score);
            Assert.Equal(2, BallSnake.Instance.BallCount);
            Assert.Equal("3", View.ScoreText.text);
            Play.NoErrors();
        }

        /// <summary>
        /// The head is steered right first; when it is spent on the block, the next ball must take
        /// over its x and the rest must line up behind.
        /// </summary>
        [Fact]
        public void AfterASteeredHitTheNextBallTakesTheHeadsColumnAndTheBodyFollowsIt()
        {
            StartRound();
            ClearField();
            Drag(300, 20);
            StandIn.Release();
            StandIn.Frame();
            // The current head is kept so the wait below can notice when another ball becomes the
            // head.
            var dead = Head;
            float x = dead.transform.position.x;
            PlaceBlock(3, 1.2f);
            Until(() => Head != dead, 2, "the head meets the block");
            // The new head keeps the old head's x to three decimals.
            Assert.Equal(x, Head.transform.position.x, 3);
            var balls = BallSnake.Instance.Balls;
            for (int i = 1; i < balls.Count; i++)
                Assert.True(balls[i].transform.position.y < balls[i - 1].transform.position.y, "ball " + i + " follows");
            Play.NoErrors();
        }

        /// <summary>
        /// A block made without PlaceBlock keeps its animator, so its value ticks about 10 a second
        /// until the head hits it.
        /// </summary>
        [Fact]
        public void UnhitBlockValuesTickUpAndWrapAndStopOnceHit()
        {
            StartRound();
            ClearField();
            var block = BlockFactory.Instance.CreateBlock();
            block.StartValue = 20;
            // 3 to the side and 6 up, so the head does not reach it during the first checks.
            block.transform.position = Head.transform.position + new Vector3(3, 6, 0);
            StandIn.Frame();
            // Set back by the time the snake takes to reach it at 10 values a second.
            float time = (block.BottomY - BallSnake.Instance.TopY) / BallMovementManager.Instance.VerticalSpeed;
            Assert.InRange(block.Value, 20 - (int)(time * 10) - 1, 20 - (int)(time * 10) + 1);
            int before = block.Value;
            StandIn.Wait(1);
            Assert.InRange(block.Value, before + 9, before + 11);

            // Two ticks from 49 in 0.2 s must land on 1 or 2, so the count wraps back to the low
            // end.
            block.Value = 49;
            StandIn.Wait(0.2f);
            Assert.InRange(block.Value, 1, 2);

            // Moved straight above the head so the next contact is certain.
            block.transform.position = Head.transform.position + new Vector3(0, 1.5f, 0);
            Until(() => block.HasBeenHit, 1, "the head meets the block");
            int hit = block.Value;
            // After the hit, a short wait must show no rise in value.
            StandIn.Wait(0.02f);
            Assert.True(block.Value <= hit, "a hit block counts down only");
            Play.NoErrors();
        }

        /// <summary>
        /// A bar 20 tall, 1 to the right of the head and 8 above, lies along the head's path; a
        /// drag right must leave the head touching its left side and cost no balls.
        /// </summary>
        [Fact]
        public void ABarStopsTheHeadMovingSideways()
        {
            StartRound();
            ClearField();
            var bar = BarFactory.Instance.CreateBar();
            bar.Height = 20;
            bar.transform.position = Head.transform.position + new Vector3(1, 8, 0);
            Drag(400, 40);
            StandIn.Wait(1);
            // The head's centre must stay at least its radius left of the bar's x, with 0.05
            // allowed.
            Assert.True(Head.transform.position.x < 1 - Head.Radius + 0.05f, "the head stays left of the bar: " + Head.transform.position.x);
            Assert.Equal(5, BallSnake.Instance.BallCount);
            Play.NoErrors();
        }

        /// <summary>
        /// A fury block of value 1 placed 2 above breaks on the first hit and starts the fury.
        /// </summary>
        [Fact]
        public void BreakingAFuryBlockStartsAFuryThatLastsItsDuration()
        {
            StartRound();
            ClearField();
            var fury = FuryManager.Instance;
            PlaceBlock(1, 2, true);
            Until(() => fury.FuryInProgress, 2, "the fury block breaks");
            Assert.True(BallMovementManager.Instance.Invincible);
            // During the fury the speed is the starting 5 times the fury multiplier, and the snake
            // cannot be hurt.
            Assert.Equal(5 * fury.furySpeedMultiplicator, BallMovementManager.Instance.VerticalSpeed, 3);
            int balls = BallSnake.Instance.BallCount;
            StandIn.Frame();
            // The head's colour must change within 0.05 s while the fury runs.
            Color first = Head.ballImage.color;
            StandIn.Wait(0.05f);
            Assert.NotEqual(first, Head.ballImage.color);

            int score = ScoreManager.Instance.Score;
            // A block of 30 must break at once: no balls are spent and at least its 30 points are
            // scored.
            var block = PlaceBlock(30, 2);
            Until(() => block.PoolInstanceIsDestroyed, 2, "the fury breaks a block at once");
            Assert.Equal(balls, BallSnake.Instance.BallCount);
            Assert.True(ScoreManager.Instance.Score >= score + 30, "the block's value is scored");

            // The fury must still be on a second before its duration is up and off a second later,
            // with the head white again.
            StandIn.Wait(fury.furyDuration - 1);
            Assert.True(fury.FuryInProgress);
            StandIn.Wait(1);
            Assert.False(fury.FuryInProgress);
            Assert.False(BallMovementManager.Instance.Invincible);
            Assert.Equal(Color.white, Head.ballImage.color);
            Play.NoErrors();
        }

        /// <summary>
        /// With the game mode set to colour, balls and blocks carry colour indexes; a block breaks
        /// only when the ball of its colour reaches it.
        /// </summary>
        [Fact]
        public void InColourModeBallsAndBlocksTakeColoursAndABlockBreaksOnlyOnItsColour()
        {
            Play.Boot();
            // The manager is kept across the reload and the scene is loaded again, so the scene's
            // managers start in colour mode.
            var mode = new GameObject("GameModeManager").AddComponent<GameModeManager>();
            UnityEngine.Object.DontDestroyOnLoad(mode.gameObject);
            mode.GameMode = "Color";
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            StandIn.Wait(0.1f);
            Play.Tap("SnakeStart");
            var colors = ColorModeManager.Instance.colors;
            var values = BallSnake.Instance.Balls.Select(b => b.Value).ToArray();
            // Nine balls: colour indexes 0 to 3 twice, and -1 on the last.
            Assert.Equal(new[] { 0, 1, 2, 3, 0, 1, 2, 3, -1 }, values);
            Assert.Equal(colors[1], BallSnake.Instance.Balls[1].ballImage.color);
            // Two seconds of spawning must give blocks whose values are colour indexes and whose
            // images show that colour.
            StandIn.Wait(2);
            Assert.NotEmpty(Field<Block>());
            Assert.All(Field<Block>(), b => Assert.InRange(b.Value, 0, colors.Length - 1));
            Assert.All(Field<Block>(), b => Assert.Equal(colors[b.Value], b.colorImage.color));

            ClearField();
            // A block of colour 2 is put in front of the head.
            var block = PlaceBlock(2, 2);
            Until(() => block.PoolInstanceIsDestroyed, 3, "the block breaks on its colour");
            // The block keeps its value of 2 while it breaks.
            Assert.Equal(2, block.Value);
            // The front three balls, 0, 1 and 2, are gone, up to and including the one of the
            // block's colour.
            Assert.Equal(new[] { 3, 0, 1, 2, 3, -1 }, BallSnake.Instance.Balls.Select(b => b.Value).ToArray());
            Play.NoErrors();
        }

        /// <summary>
        /// Two hits on a block of 9 must show a score of 2; the block then ends the round, and the
        /// best score and survival time must be kept for the next launch.
        /// </summary>
        [Fact]
        public void TheGamePageShowsTheScoreAndTheBestScoreAndSurvivalTimeAreKept()
        {
            // The folder is kept so the second boot reads the records saved there.
            string data = Play.Boot();
            Play.Tap("SnakeStart");
            ClearField();
            PlaceBlock(9, 2);
            Until(() => ScoreManager.Instance.Score == 2, 2, "two hits");
            Assert.Equal("2", View.ScoreText.text);
            Until(() => Play.Page == UISceneManager.SceneName.EndView, 3, "the round ends");
            // After the end page's continue button and 0.6 s, the game time may have grown but not
            // shrunk, and that time is the one stored under GameTimeRecord.
            float death = View.GetGameTime();
            Play.Tap("Continue/Continue");
            StandIn.Wait(0.6f);
            float time = View.GetGameTime();
            Assert.True(time >= death);
            Assert.Equal(time, PlayerPrefs.GetFloat("GameTimeRecord"));

            Play.Boot(data);
            // The block of 9 took all five balls, one point each, so the saved best is 5.
            Assert.Equal(5, ScoreManager.Instance.BestScore);
            Assert.Equal(time, PlayerPrefs.GetFloat("GameTimeRecord"));
            Play.NoErrors();
        }

        /// <summary>
        /// Steered left and left to run for up to 60 seconds, the snake must lose every ball; the
        /// end page then opens with the game page still under it.
        /// </summary>
        [Fact]
        public void LosingTheLastBallEndsTheRoundWithTheEndPageOverTheGamePage()
        {
            StartRound();
            Drag(-150, 20);
            StandIn.Release();
            Assert.True(Head.transform.position.x < -1, "steered left");
            Until(() => Game.Instance.IsGameOver, 60, "the snake dies");
            Assert.Equal(0, BallSnake.Instance.BallCount);
            // At least the five starting balls' worth of points.
            Assert.True(ScoreManager.Instance.Score >= 5, "it broke what it could");
            // One more frame lets the end page open.
            StandIn.Frame();
            Assert.Equal(UISceneManager.SceneName.EndView, Play.Page);
            Assert.Equal(GameState.OnEnd, PKListener.State);
            // The game page must still exist beside the end page, with a lower sibling index so it
            // is drawn beneath.
            Assert.True(View != null && View.transform.parent == UISceneManager.Instance.GetCurSceneObj().transform.parent);
            Assert.True(View.transform.GetSiblingIndex() < UISceneManager.Instance.GetCurSceneObj().transform.GetSiblingIndex());
            Play.NoErrors();
        }

        /// <summary>
        /// Pause sets the time scale to 0 and freezes the head; resume lets it climb again; Home
        /// goes to the start page and restores time scale 1.
        /// </summary>
        [Fact]
        public void PauseStopsTimeUntilResumeAndHomeReloadsTheStartPage()
        {
            StartRound();
            Play.Tap("Pause");
            Assert.True(Kit.Find("PauseMenu") != null);
            Assert.Equal(0, Time.timeScale);
            float y = Head.transform.position.y;
            StandIn.Wait(1);
            // A second of frames at time scale 0 must leave the head where it was.
            Assert.Equal(y, Head.transform.position.y);
            Play.Tap("PauseMenu/Resume");
            Assert.Null(Kit.Find("PauseMenu"));
            StandIn.Wait(0.5f);
            Assert.True(Head.transform.position.y > y);

            Play.Tap("Pause");
            // Home must drop the game page, so View finds nothing.
            Play.Tap("PauseMenu/Home");
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Assert.Equal(1, Time.timeScale);
            Assert.False(Game.Instance.IsGameStarted);
            Assert.True(View == null);
            Play.NoErrors();
        }

        /// <summary>
        /// The sound button and SoundManager.Switch flip the setting between "close" and "open" in
        /// PlayerPrefs under AudioState, and each launch on the same folder starts with the choice
        /// saved there.
        /// </summary>
        [Fact]
        public void TheSoundButtonsSwitchSoundOffAndOnFromAFreshInstallAndTheChoiceIsKept()
        {
            string data = Play.Boot();
            Play.Tap("SnakeStart");
            // The music is the AudioSource on the object tagged "sound".
            var music = GameObject.FindGameObjectWithTag("sound").GetComponent<AudioSource>();
            Play.Tap("Sound");
            Assert.Equal("close", PlayerPrefs.GetString("AudioState"));
            Assert.False(View.soundGo.activeSelf);
            Assert.False(music.enabled);
            Play.Tap("Sound");
            Assert.Equal("open", PlayerPrefs.GetString("AudioState"));
            Assert.True(View.soundGo.activeSelf);
            Assert.True(music.enabled);

            // Switching from code works too: off sets the background volume to 0.
            SoundManager.Instance.Switch();
            Assert.Equal("close", PlayerPrefs.GetString("AudioState"));
            Assert.Equal(0, SoundManager.Instance.bgSource.volume);
            // A new launch on the same folder starts with sound off.
            Play.Boot(data);
            Assert.Equal(0, SoundManager.Instance.source.volume);
            Play.Tap("SnakeStart");
            Assert.False(View.soundGo.activeSelf);
            SoundManager.Instance.Switch();
            Assert.Equal("open", PlayerPrefs.GetString("AudioState"));
            // Switching back on sets the background volume to 0.4.
            Assert.Equal(0.4f, SoundManager.Instance.bgSource.volume);

            // Off at launch, then on from the game page: the music plays again.
            Play.Tap("Sound");
            Play.Boot(data);
            Play.Tap("SnakeStart");
            // After the new boot the music object is looked up again.
            music = GameObject.FindGameObjectWithTag("sound").GetComponent<AudioSource>();
            Assert.Equal(0, music.volume);
            Play.Tap("Sound");
            Assert.True(music.enabled && music.volume > 0);
            Play.NoErrors();
        }

        /// <summary>
        /// Over 40 seconds of play, items must appear only ahead of the head and be recycled once
        /// they fall below the spawner's bottom; rows of 1 and 4 blocks must occur but not of 5
        /// until full rows are allowed.
        /// </summary>
        [Fact]
        public void TheSpawnerFillsTheFieldAheadAndRecyclesBelowTheBottom()
        {
            Play.Boot();
            // Three seconds on the start page must spawn nothing.
            StandIn.Wait(3);
            Assert.Empty(Field<SpawnItem>());
            Play.Tap("SnakeStart");
            // Invincible so the snake lives through all 40 * 60 frames.
            BallMovementManager.Instance.Invincible = true;
            var rows = new Dictionary<float, HashSet<Block>>();
            var live = new HashSet<SpawnItem>();
            bool item = false, bar = false, fury = false;
            for (int frame = 0; frame < 40 * 60; frame++)
            {
                StandIn.Frame();
                float head = Head.transform.position.y;
                var now = Field<SpawnItem>();
                // Items not seen on the last frame are new and must be more than 5 units above the
                // head.
                foreach (var spawned in now.Where(i => !live.Contains(i)))
                    Assert.True(spawned.transform.position.y > head + 5, "made ahead of the snake");
                live = new HashSet<SpawnItem>(now);
                // Fewer than 40 live items, each no more than 2.5 below Spawner.Bottom.
                Assert.True(now.Length < 40, "what falls behind is recycled");
                Assert.All(now, i => Assert.True(i.transform.position.y + 2.5f > Spawner.Instance.Bottom));
                item |= now.Any(i => i is BallItem);
                bar |= now.Any(i => i is Bar);
                foreach (var block in now.OfType<Block>())
                {
                    fury |= block.furyBlock;
                    if (!block.furyBlock) Assert.InRange(block.StartValue, 1, SpawnManager.Instance.maxBlockValue);
                    // Rounded to one decimal, e.g. 12.34 to 12.3, so the blocks of one row share a
                    // key.
                    float y = Mathf.Round(block.transform.position.y * 10) / 10;
                    if (!rows.ContainsKey(y)) rows[y] = new HashSet<Block>();
                    rows[y].Add(block);
                }
            }
            // Rows of one block and of four must both occur, and no row may hold five.
            Assert.Contains(rows.Values, r => r.Count == 1);
            Assert.Contains(rows.Values, r => r.Count == 4);
            Assert.DoesNotContain(rows.Values, r => r.Count == 5);
            Assert.True(item, "a ball item");
            Assert.True(bar, "a bar");
            Assert.True(fury, "a fury block once the option is ready");

            // With holes forbidden, 15 more seconds must bring a full row of five blocks at the
            // same height within 0.01.
            SpawnManager.Instance.forbidBarrageHole = true;
            StandIn.Wait(15);
            Assert.Contains(Field<Block>(), b => Field<Block>().Count(o => Mathf.Abs(o.transform.position.y - b.transform.position.y) < 0.01f) == 5);
            Play.NoErrors();
        }
    }
}
