/*
 * Singleton that decides the ball's vertical speed and paces repeated hits on a block. Base speed
 * is interpolated from verticalSpeed to verticalSpeedMax according to ballSpeedMode: by score
 * earned outside fury, by distance travelled, or by snake ball count. Fury multiplies that speed.
 * During a hit window, the speed is raised so the ball can reach the block within the delay.
 * NotifyBallHitBlock opens a hit window sized from a hit-count curve, and FixedUpdate counts it
 * down, which is what CanHit and VerticalSpeed read. Setters expose tuning values to other code.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using GameFramework;
using GameFramework.SimpleGame;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/BallMovementManager")]
    public class BallMovementManager : GameBehaviour
    {
        private static BallMovementManager instance;

        public static BallMovementManager Instance
        {
            get
            {
                return instance;
            }
        }

        /**********************************************************************/

        [SerializeField]
        private bool invincible = false;

        public bool Invincible
        {
            get
            {
                // Reads true throughout fury even when the stored flag is false; the setter
                // changes only the stored flag.
                return invincible || FuryManager.Instance.FuryInProgress; 
            }
            set
            {
                invincible = value;
            }
        }

        /**********************************************************************/

        public EBallSpeedMode ballSpeedMode;

        /// <summary>
        /// Score points per acceleration step, and the number of steps needed to reach
        /// verticalSpeedMax. With 50 and 10, a score of 500 reaches full speed.
        /// </summary>
        public int verticalSpeedAccelerationStepValue = 50;
        public int verticalSpeedAccelerationStepCount = 10;
        public float verticalSpeedMax = 15f; 
        public float verticalSpeed = 5;
        public float verticalSmoothTime=0.15f;


        public float VerticalSpeed
        {
            get
            {
                float speed = ComputeCurrentBaseSpeed();

                // Fury mode : speed modification
                if (FuryManager.Instance.FuryInProgress)
                {
                    speed *= FuryManager.Instance.furySpeedMultiplicator;
                }

                // If hitting a block, ball must reach it <delayBetweenHits> later => should check if speed is enough
                Ball ball = BallManager.Instance.MainBall;
                Block block = CurrentHitBlock;
                // Applies only while a hit window is open and was already seen by FixedUpdate. The
                // gap from the ball's top to the block, divided by the delay, gives the speed
                // needed to arrive in time: a gap of 2 with a delay of 0.25 needs 8. When the gap
                // is zero or negative, the last computed minimum is reused.
                if (wasHittingLastFrame && currentDelayBetweenHits > 0f && ball != null && block != null)
                {
                    float distFromBallTopToBlock = block.transform.position.y - (ball.transform.position.y + ball.Radius);
                    if (distFromBallTopToBlock > 0f)
                    {
                        currentMinSpeedForHit = distFromBallTopToBlock / currentDelayBetweenHits;
                    }

                    // This can only raise the speed, never lower it.
                    speed = Mathf.Max(currentMinSpeedForHit, speed);
                }

                return speed;
            }
        }
        
        
        public SpeedByBallDistanceInfos speedByBallDistanceInfos;
        public SpeedByBallCountInfos speedByBallCountInfos;
        
                

        public float BlockHitAnimationSpeed
        {
            get
            {
                // Equals 1 when the current delay matches the curve's first key value. Halving the
                // delay doubles the animation speed.
                return delayBetweenHitByHitCountCurve.keys[0].value / currentDelayBetweenHits;
            }
        }

        public float horizontalCentimeterToWorldUnit = 5f;
        public bool limitHorizontalSpeed = true;
        public float horizontalSpeedMax = 5f;
        public float horizontalSmoothTime = 0.15f;
        public bool maxSpeedRectification = true;
        public float horizontalAmplitudeMax = 5.275f; 
        public float verticalToHorizontalTreshold = 20;
        public float verticalToHorizontalWeight = 1;
        public bool normalStickControl = false; 

        public float normalStickHorizontalSpeed = 5;
        public float normalStickHorizontalAmplitudeInCentimeter = 3.0f;
        public bool useSwipe = false; 
        public float swipeVelocityMax = 5.0f;

        public bool disableGameOverAtDeath = false;

        public AnimationCurve delayBetweenHitByHitCountCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public float minBlockHitAnimationSpeed = 1f;

        /// <summary>
        /// Seconds until another hit on the block is allowed, taken from the curve or from a
        /// color-mode override.
        /// </summary>
        private float currentDelayBetweenHits;
        private float currentBlockAnimationSpeed;

        public float VerticalSmoothTime
        {
            get
            {
                return verticalSmoothTime;
            }
        }

        public float HorizontalCentimeterToWorldUnit
        {
            get
            {
                return horizontalCentimeterToWorldUnit;
            }
        }




        public float HorizontalSpeedMax
        {
            get 
            {
                return horizontalSpeedMax;
            }
        }

        public float HorizontalSmoothTime
        {
            get
            {
                return horizontalSmoothTime;
            }
        }

        public float HorizontalAmplitudeMax
        {
            get
            {
                return horizontalAmplitudeMax;
            }
        }

        /**********************************************************************/
        /* API
        /**********************************************************************/

        private float remainingTimeBeforeCanHitAgain = 0f;
        public bool CanHit
        {
            get
            {
                // Stays false until FixedUpdate has counted the hit window down to zero.
                return isHitting == false;
            }
        }

        private Block currentHitBlock;
        private int currentBlockHitCount = 0;
        private float currentMinSpeedForHit = 0f;

        private Block CurrentHitBlock
        {
            get
            {
                // A pooled block can be returned to the pool while this reference still points at
                // it, so it is reported as no block.
                if (currentHitBlock != null && currentHitBlock.PoolInstanceIsDestroyed)
                {
                    return null;
                }
                return currentHitBlock; 
            }
            set
            {
                // The destroy callback moves from the old block to the new one, so each block is
                // subscribed at most once and only while it is current.
                if (currentHitBlock != value)
                {
                    if (currentHitBlock != null)
                    {
                        currentHitBlock.onDestroyPoolInstance -= OnDestroyCurrentHitBlock;
                    }

                    currentHitBlock = value;

                    if (currentHitBlock != null)
                    {
                        currentHitBlock.onDestroyPoolInstance += OnDestroyCurrentHitBlock;
                    }
                }
            }
        }

        public void NotifyBallHitBlock(Block block)
        {
            isHitting = true;

            // A block that was destroyed and reused from the pool reads as null here, so it counts
            // as new and its hit count restarts.
            if (CurrentHitBlock != block)
            {
                CurrentHitBlock = block;
                currentBlockHitCount = 0;
            }

            currentBlockHitCount++;
            UpdateDelayBetweenHits();

            // The window's length depends on how many times this block has been hit; FixedUpdate
            // consumes it.
            remainingTimeBeforeCanHitAgain = currentDelayBetweenHits;
        }

        private void UpdateDelayBetweenHits()
        {
            if (ColorModeManager.ModeEnabled && ColorModeManager.Instance.overrideDelayBetweenHit)
            {
                currentDelayBetweenHits = ColorModeManager.Instance.delayBetweenHit;
            }
            else
            {
                // The curve's x axis is the hit number on the same block, starting at 1 for the
                // first hit.
                currentDelayBetweenHits = delayBetweenHitByHitCountCurve.Evaluate(currentBlockHitCount);
            }
        }

        public float GetInitialSpeed()
        {
            return verticalSpeed;
        }

        public void SetInitialSpeed(float speed)
        {
            Debug.Log("SetInitialSpeed:" + speed);
            verticalSpeed = speed;
        }

        public void SetMaxSpeed(float speed)
        {
            verticalSpeedMax = speed;
        }

        public int GetAccelerationStepValue()
        {
            return verticalSpeedAccelerationStepValue;
        }

        public void SetAccelerationStepValue(int stepValue)
        {
            verticalSpeedAccelerationStepValue = stepValue;
        }

        public int GetAccelerationStepCount()
        {
            return verticalSpeedAccelerationStepCount;
        }

        public void SetAccelerationStepCount(int stepCount)
        {
            Debug.Log("BallMovementManager : SetAccelerationStepCount : stepCount = " + stepCount);
            verticalSpeedAccelerationStepCount = stepCount;
        }

        /*************************************************************************/
        public float GetSnakeControlSpeed()
        {
            return horizontalCentimeterToWorldUnit;
        }

        public void SetSnakeControlSpeed(float speed)
        {
            Debug.Log("BallMovementManager : SetSnakeControlSpeed : speed = " + speed);
            horizontalCentimeterToWorldUnit = speed;
        }

        /**********************************************************************/
        /* Monobehaviour
        /**********************************************************************/

        protected override void OnAwake()
        {
            // Only the first instance claims the slot and the score subscription; later copies
            // destroy themselves.
            if (instance == null)
            {
                instance = this;
                ScoreManager.onAddScore += OnAddScore;
            }
            else
            {
                Debug.LogWarning("A singleton can only be instantiated once!");
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Removing a handler that was never added is a no-op, so duplicates can run this line too.
        /// </summary>
        protected override void OnAwakeEnd()
        {
            if (instance == this)
            {
                instance = null;
            }

            ScoreManager.onAddScore -= OnAddScore;
        }

        protected override void OnLoadGame()
        {
            // Resets the score used for speed at each game load. The delay is recomputed with
            // whatever hit count remains.
            scoreWithoutFury = 0;

            UpdateDelayBetweenHits();
         
            // Replaces the inspector value: a screen scale of 1.2 gives 4.8 / 1.2 = 4.0.
            float ratio = 1f / (UISceneManager.ScreenScale);
            horizontalAmplitudeMax = 4.8f * ratio;
        }

        /// <summary>
        /// Both flags start true with no time remaining, so the first physics step closes the
        /// window and CanHit turns true.
        /// </summary>
        private bool wasHittingLastFrame = true;
        private bool isHitting = true;

        private void FixedUpdate()
        {
            if (isHitting)
            {
                wasHittingLastFrame = true;
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
                remainingTimeBeforeCanHitAgain -= Time.deltaTime;
                if (remainingTimeBeforeCanHitAgain <= 0f)
                {
                    remainingTimeBeforeCanHitAgain = 0f;
                    isHitting = false;
                }                        
            }
            else
            {
                wasHittingLastFrame = false;
            }
        }

        private int scoreWithoutFury;
        private void OnAddScore(int value)
        {
            // Currently in fury, don't count score
            if (FuryManager.Instance.FuryInProgress)
            {
                return;
            }

            scoreWithoutFury += value;
        }

        private void OnDestroyCurrentHitBlock()
        {
            if (currentHitBlock != null)
            {
                // Clears the backing field directly rather than through the setter, because the
                // subscription is removed here.
                currentHitBlock.onDestroyPoolInstance -= OnDestroyCurrentHitBlock;
                currentHitBlock = null;
            }
        }


        float ComputeCurrentBaseSpeed()
        {
            switch (ballSpeedMode)
            {
                case EBallSpeedMode.ByDistance:
                return ComputeSpeed_ByDistance();

                case EBallSpeedMode.ByBallCount:
                return ComputeSpeed_ByBallCount();

                default:
                return ComputeSpeed_ByScore();
            }
        }

        float ComputeSpeed_ByScore()
        {
            int score = scoreWithoutFury;

            int accelerationStepValue = verticalSpeedAccelerationStepValue;
            if (ColorModeManager.ModeEnabled && ColorModeManager.Instance.overrideAccelerationStepValue)
            {
                accelerationStepValue = ColorModeManager.Instance.verticalSpeedAccelerationStepValue;
            }
            // Integer division gives whole steps: a score of 120 with steps of 50 is step 2. With
            // 10 steps the ratio is 0.2, and Lerp clamps it, so scores past the last step stay at
            // the maximum.
            int step = score / accelerationStepValue;

            float ratio = (float)step / (float)verticalSpeedAccelerationStepCount;

            return Mathf.Lerp(verticalSpeed, verticalSpeedMax, ratio);
        }

        float ComputeSpeed_ByDistance()
        {
            float dist = BallSnake.Instance.DistanceTraveled;

            // A distance of 250 with a range of 0 to 1000 gives a ratio of 0.25 of the way to the
            // maximum speed.
            float ratio = Mathf.Clamp01(Mathf.InverseLerp(speedByBallDistanceInfos.minSpeedDistance, speedByBallDistanceInfos.maxSpeedDistance, dist));

            return Mathf.Lerp(verticalSpeed, verticalSpeedMax, ratio);
        }

        float ComputeSpeed_ByBallCount()
        {
            int ballCount = BallSnake.Instance.BallCount;

            // 50 balls with a range of 0 to 100 gives a ratio of 0.5; counts outside the range
            // clamp to the ends.
            float ratio = Mathf.Clamp01(Mathf.InverseLerp(speedByBallCountInfos.minSpeedBallCount, speedByBallCountInfos.maxSpeedBallCount, ballCount));

            return Mathf.Lerp(verticalSpeed, verticalSpeedMax, ratio);
        }

        [System.Serializable]
        public class SpeedByBallCountInfos
        {
            public int minSpeedBallCount;
            public int maxSpeedBallCount = 100;
        }

        [System.Serializable]
        public class SpeedByBallDistanceInfos
        {
            public float minSpeedDistance;
            public float maxSpeedDistance = 1000;
        }
    }
}
