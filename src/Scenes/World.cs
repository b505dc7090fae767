// Editor stand-in (not game code): the game's one scene, as the editor would have saved it.
using GameFramework;
using GameFramework.SimpleGame;
using UniButton;
using UniPool;
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    /// <summary>
    /// The game's one scene, as its scene file would hold it: every manager, factory and root the
    /// scripts find or point at, with their fields set. Objects are made in the order their Awake
    /// must run: the SDK first, then the singletons others read, the snake before the camera (the
    /// camera's OnLoadGame reads the snake's head), and the Canvas last (UISceneManager.OnAwake
    /// opens the first page).
    /// </summary>
    public static class World
    {
        public static void Build()
        {
            Kit.Go("TJSDK").AddComponent<TJSDKBase>();
            Kit.Go("GameTool").AddComponent<GameTool>();

            var game = Kit.Go("Game");
            game.AddComponent<Game>();
            game.AddComponent<ScoreManager>();
            game.AddComponent<ContinueManager>();

            // GameView toggles the music source found by the tag "sound".
            var music = Kit.Go("Music");
            music.tag = "sound";
            var sounds = Kit.Go("SoundManager").AddComponent<SoundManager>();
            sounds.source = sounds.gameObject.AddComponent<AudioSource>();
            sounds.bgSource = music.AddComponent<AudioSource>();

            Kit.Go("BallManager").AddComponent<BallManager>();
            Kit.Go("BlockManager").AddComponent<BlockManager>();
            Kit.Go("BallItemManager").AddComponent<BallItemManager>();
            Kit.Go("BarManager").AddComponent<BarManager>();
            Kit.Go("BallColorManager").AddComponent<BallColorManager>();
            Kit.Go("BlockColorManager").AddComponent<BlockColorManager>();
            // Colour mode's palette; the mode itself is on only under a GameModeManager set to "Color".
            Kit.Go("ColorModeManager").AddComponent<ColorModeManager>().colors = new[] { Color.red, Color.green, Color.blue, Color.yellow };
            Kit.Go("SpawnManager").AddComponent<SpawnManager>();
            var movement = Kit.Go("BallMovementManager").AddComponent<BallMovementManager>();
            // One hit per 0.1 s on a fresh block, down to 0.05 s from the tenth hit on.
            movement.delayBetweenHitByHitCountCurve = AnimationCurve.Linear(1, 0.1f, 10, 0.05f);
            // The editor fills serializable fields with their defaults.
            movement.speedByBallDistanceInfos = new BallMovementManager.SpeedByBallDistanceInfos();
            movement.speedByBallCountInfos = new BallMovementManager.SpeedByBallCountInfos();

            var challenges = Kit.Go("ChallengeManager").AddComponent<ChallengeManager>();
            var fury = Kit.Go("FuryManager");
            var furyManager = fury.AddComponent<FuryManager>();
            fury.AddComponent<FuryColorController>();
            furyManager.furyOptionController = fury.AddComponent<FuryOptionController>();
            furyManager.challengeManager = challenges;

            var objectRoot = Kit.Go("ObjectRoot");
            var blockRoot = Kit.Go("BlockRoot", objectRoot.transform).transform;
            var ballRoot = Kit.Go("BallRoot", objectRoot.transform).transform;
            var ballItemRoot = Kit.Go("BallItemRoot", objectRoot.transform).transform;
            var barRoot = Kit.Go("BarRoot", objectRoot.transform).transform;
            var fxRoot = Kit.Go("FxRoot", objectRoot.transform).transform;

            var factories = Kit.Go("Factories").transform;
            var balls = Factory<BallFactory, Ball>("BallFactory", factories, WorldPrefabs.Ball);
            balls.ballsRoot = ballRoot;
            var blocks = Factory<BlockFactory, Block>("BlockFactory", factories, WorldPrefabs.Block);
            blocks.blocksRoot = blockRoot;
            // Fury blocks are Blocks too and live under BlockRoot, where a revive clears them.
            var furyBlocks = Factory<FuryBlockFactory, Block>("FuryBlockFactory", factories, WorldPrefabs.FuryBlock);
            furyBlocks.blocksRoot = blockRoot;
            var items = Factory<BallItemFactory, BallItem>("BallItemFactory", factories, WorldPrefabs.BallItem);
            items.ballItemsRoot = ballItemRoot;
            var bars = Factory<BarFactory, Bar>("BarFactory", factories, WorldPrefabs.Bar);
            bars.barsRoot = barRoot;
            var ballFxs = Factory<BallFxFactory, BallFx>("BallFxFactory", factories, WorldPrefabs.BallFx);
            ballFxs.ballFxModel = WorldPrefabs.BallFx;
            ballFxs.blockFxsRoot = fxRoot;
            var blockFxs = Factory<BlockFxFactory, BlockFx>("BlockFxFactory", factories, WorldPrefabs.BlockFx);
            blockFxs.blockFxModel = WorldPrefabs.BlockFx;
            blockFxs.blockFxsRoot = fxRoot;

            var snake = Kit.Go("BallSnake").AddComponent<BallSnake>();
            // What the skin item SkinItem_ESnakeOrientationMode applies by default.
            snake.snakeOrientationMode = ESnakeOrientationMode.FollowTangent;
            snake.gameObject.AddComponent<BallSnake_FuryColorController>().snake = snake;
            var counter = Kit.Go("BallCounter").AddComponent<BallSnake_BallCounter>();
            counter.ballSnake = snake;
            counter.valueTextComponent = Kit.Label("Value", counter.gameObject);

            var spawner = Kit.Go("Spawner").AddComponent<Spawner>();
            challenges.spawner = spawner;

            // The whole screen steers the snake: a drag moves the head sideways.
            var stick = Kit.Go("GameStick");
            var touch = stick.AddComponent<TouchButtonController>();
            touch.controlledButton = stick.AddComponent<TouchButton>();
            stick.AddComponent<GameStick>().touchButtonController = touch;

            var camera = Kit.Go("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 3.5f, -10);
            var cameraComponent = camera.AddComponent<Camera>();
            camera.AddComponent<CameraAdaptSizeToKeepSameWidth>().cameraComponent = cameraComponent;
            camera.AddComponent<CameraFollowController>();
            var mask = Kit.Go("Mask", camera.transform);
            mask.transform.localPosition = new Vector3(0, 0, 20);
            mask.AddComponent<SpriteRenderer>();

            BuildCanvas();
        }

        /// Canvas holds the pages under SceneParent (UISceneManager sits on the Canvas so that
        /// GetComponentInChildren finds the open shop's ShopItems), the fade mask above them, the
        /// health notice UISceneManager removes, and the close-banner control that keeps itself
        /// the last page sibling.
        static void BuildCanvas()
        {
            var canvas = Kit.Go("Canvas", null, true);
            var sceneParent = Kit.Go("SceneParent", canvas.transform, true);

            var closeBanner = Kit.Go("CloseBannerManager", sceneParent.transform, true).AddComponent<CloseBannerManager>();
            closeBanner.closeBtn = Kit.Btn("CloseBtn", closeBanner.gameObject, closeBanner.CloseButtonClick).gameObject;

            var sceneMask = Kit.Ui<Image>("SceneMask", canvas).gameObject;
            sceneMask.SetActive(false);
            var heath = Kit.Label("Heath", canvas).gameObject;

            var ui = canvas.AddComponent<UISceneManager>();
            ui.sceneMask = sceneMask;
            ui.heath = heath;
        }

        static TFactory Factory<TFactory, T>(string name, Transform parent, T prefab) where TFactory : Pool<T> where T : PoolInstance
        {
            var factory = Kit.Go(name, parent).AddComponent<TFactory>();
            factory.model = prefab;
            return factory;
        }
    }
}
