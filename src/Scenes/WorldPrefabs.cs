// Editor stand-in (not game code): the pooled gameplay prefabs, as the editor would have saved them.
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    /// <summary>
    /// The pooled gameplay prefabs that the factories' fields point at (ball, block, fury block,
    /// ball item, bar, ball fx, block fx). Built once per process as assets; sizes in world units
    /// for a field 10.8 wide (CameraAdaptSizeToKeepSameWidth) with five block columns.
    /// </summary>
    public static class WorldPrefabs
    {
        /// One block column: the field width over five columns.
        public const float BlockSize = 2.16f;
        public const float BallRadius = 0.3f;

        public static Ball Ball;
        public static Block Block;
        public static Block FuryBlock;
        public static BallItem BallItem;
        public static Bar Bar;
        public static BallFx BallFx;
        public static BlockFx BlockFx;

        public static void Register()
        {
            Ball = StandIn.BuildPrefab(BuildBall).GetComponent<Ball>();
            Block = StandIn.BuildPrefab(() => BuildBlock(false)).GetComponent<Block>();
            FuryBlock = StandIn.BuildPrefab(() => BuildBlock(true)).GetComponent<Block>();
            BallItem = StandIn.BuildPrefab(BuildBallItem).GetComponent<BallItem>();
            Bar = StandIn.BuildPrefab(BuildBar).GetComponent<Bar>();
            BallFx = StandIn.BuildPrefab(() => BuildFx<BallFx>("BallFx")).GetComponent<BallFx>();
            BlockFx = StandIn.BuildPrefab(() => BuildFx<BlockFx>("BlockFx")).GetComponent<BlockFx>();
        }

        /// A snake ball: image, collider and movement on one object (BallSnake and BallImage
        /// look them up there). Body balls are triggers; BallSnake makes the head solid.
        static GameObject BuildBall()
        {
            var go = Kit.Go("Ball", null, true);
            var image = go.AddComponent<Image>();
            go.AddComponent<BallImage>();
            var sphere = go.AddComponent<SphereCollider>();
            sphere.radius = BallRadius;
            sphere.isTrigger = true;
            var ball = go.AddComponent<Ball>();
            var movement = go.AddComponent<Ball_MovementController>();
            var collider = go.AddComponent<Ball_Collider>();
            ball.movementController = movement;
            ball.sphereCollider = sphere;
            ball.ballImage = image;
            movement.ball = ball;
            collider.ball = ball;
            return go;
        }

        static GameObject BuildBlock(bool fury)
        {
            var go = Kit.Go(fury ? "FuryBlock" : "Block");
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(BlockSize, BlockSize, 1);
            var block = go.AddComponent<Block>();
            go.AddComponent<Block_Collider>().block = block;
            // Unhit values count up so that each reaches its spawned value as the snake arrives.
            go.AddComponent<BlockValueAnimator>().block = block;
            block.boxCollider = box;
            block.furyBlock = fury;
            block.colorImage = Kit.Ui<Image>("Color", go);
            block.snowBorder = Kit.Ui<Image>("SnowBorder", go);
            if (fury) Kit.Ui<Image>("StarImage", go);
            block.valueTextComponent = Kit.Label("Value", go);
            return go;
        }

        static GameObject BuildBallItem()
        {
            var go = Kit.Go("BallItem");
            var sphere = go.AddComponent<SphereCollider>();
            sphere.radius = BallRadius;
            sphere.isTrigger = true;
            var item = go.AddComponent<BallItem>();
            go.AddComponent<BallItem_Collider>().ballItem = item;
            item.BallImage = Kit.Ui<Image>("Image", go);
            item.valueTextComponent = Kit.Label("Value", go);
            item.top = Kit.Go("Top", go.transform).transform;
            item.top.localPosition = new Vector3(0, BallRadius, 0);
            return go;
        }

        /// A wall between columns: its collider takes Bar's default width and height the way
        /// Bar.OnSizeChange sizes it.
        static GameObject BuildBar()
        {
            var go = Kit.Go("Bar");
            var box = go.AddComponent<BoxCollider>();
            var bar = go.AddComponent<Bar>();
            var image = Kit.Ui<Image>("Image", go);
            bar.image = image;
            bar.imageRectTransform = (RectTransform)image.transform;
            bar.boxCollider = box;
            var size = new Vector2(bar.Width, bar.Height * 1.15f);
            bar.imageRectTransform.sizeDelta = size;
            box.size = new Vector3(size.x, size.y, 1);
            return go;
        }

        static GameObject BuildFx<T>(string name) where T : Component
        {
            var go = Kit.Go(name);
            var particles = go.AddComponent<ParticleSystem>();
            go.AddComponent<ParticleSystemRenderer>();
            Kit.Set(go.AddComponent<T>(), "particleSystemComponent", particles);
            return go;
        }
    }
}
