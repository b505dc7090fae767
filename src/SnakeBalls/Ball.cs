/*
 * Represents one pooled ball in a snake, whose integer value sets the color of its image through
 * BallColorManager, together with the owning snake's ball count. The color is recomputed when the
 * ball is enabled, when its value changes and when the game mode changes, except while fury is in
 * progress. Hitting a block adds score, spawns a colored effect and, unless invincibility is on,
 * tells the snake and returns the ball to its pool.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework.SimpleGame;
using System;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/Ball")]
    [ExecuteInEditMode]
    [SelectionBase]
    public class Ball : UniPool.PoolInstance
    {
        public Action onFall;

        public Ball_MovementController movementController;

        public SphereCollider sphereCollider;

        public Image ballImage;

        [SerializeField]
        private int value = 0;

        /// <summary>
        /// Stays null until a snake assigns itself; color code treats null as a ball count of 0,
        /// but CanHit and Hit dereference it and need it set.
        /// </summary>
        private BallSnake ballSnake = null;

        #region Property

        public float Radius
        {
            get { return sphereCollider.radius; }
        }

        public BallSnake BallSnake
        {
            get { return ballSnake; }
            set { ballSnake = value; }
        }

        public bool CanHit
        {
            get
            {
                // Both the global movement state and the owning snake must allow the hit.
                return BallMovementManager.Instance.CanHit && ballSnake.CanHit(this);
            }
        }

        #endregion

        public int Value
        {
            get { return value; }
            set
            {
                // Assigning an equal value does nothing, so a color set by OverrideColor survives;
                // ForceSetValue always refreshes.
                if (this.value != value)
                {
                    this.value = value;
                    OnValueChange();
                }
            }
        }

        public void OverrideColor(Color color)
        {
            ballImage.color = color;
        }

        public void ResetColor()
        {
            UpdateColor();
        }

        #region Method

        public void ForceSetValue(int newValue)
        {
            this.value = newValue;
            OnValueChange();   
        }

        public void Hit(Block block)
        {
            // Score is credited at the snake's main ball, not at this ball.
            ScoreManager.Instance.AddScoreT(1, ballSnake.MainBall.transform);
            var fx = BallFxFactory.Instance.CreateBallFx();
            fx.transform.position = transform.position;
            fx.InitializeColor(Value);

            // While invincible the score and effect still happen but the ball stays in the snake.
            if (!BallMovementManager.Instance.Invincible)
            {
                // The snake is told before this instance goes back to the pool.
                ballSnake.Hit(this, block);
                DestroyPoolInstance();
            }
        }

        private void OnEnable()
        {
            // Resets the image rotation each time the ball is enabled, so a reused instance starts
            // upright.
            ballImage.transform.up = Vector3.up;
            OnValueChange();

            // Subscribed only while enabled and removed in OnDisable, so pooled inactive balls
            // ignore mode changes.
            UniGameMode.GameModeManager.onGameModeChange += OnGameModeChange;
        }

        private void OnDisable()
        {
            UniGameMode.GameModeManager.onGameModeChange -= OnGameModeChange;
        }

        private void OnValueChange()
        {
            var ballCount = 0;
            if (BallSnake != null)
                ballCount = BallSnake.BallCount;

            UpdateColor();
        }

        private void OnGameModeChange()
        {
            OnValueChange();
        }

        private void UpdateColor()
        {
            // During fury, colors are left as they are instead of being recomputed.
            if(FuryManager.FuryAvailable && FuryManager.Instance.FuryInProgress) return;

            var ballCount = 0;
            if(BallSnake != null)
                ballCount = BallSnake.BallCount;

            ballImage.color = BallColorManager.Instance.GetBallColor(value, ballCount);
        }

        #endregion
    }
}
