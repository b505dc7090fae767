/*
 * Drives a chain of pooled Ball objects that follows a recorded trail behind the head ball. Only
 * the head has an active movement controller. Each LateUpdate, UpdateSnake samples the head's
 * position into the points list, lays the other balls along that polyline at fixed spacing, and
 * trims the trail behind the last ball. Give and Hit grow and shrink the chain and renumber
 * values, LaunchSnake rebuilds it from scratch, and the skin read in OnAwake or UpdataSkin decides
 * which sprite each ball gets. Listeners of onSnakeLengthChange are told after every length
 * change.
 */
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.SimpleGame;
using UniUtilities;
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu ("SnakeBalls/BallSnake")]
	public class BallSnake : GameBehaviour
	{
		/// <summary>
		/// Static event raised through OnSnakeLengthChange after Give, Hit and LaunchSnake.
		/// </summary>
		public static System.Action onSnakeLengthChange;
		private static BallSnake instance;

		public ESnakeOrientationMode snakeOrientationMode;
		public Block deathBlock;
		public bool useSmoothForHeadDirection;

		private Vector3 deathPosition;
		private Ball mainBall;
		private float currentHeadAngleVelocity;
		public SkinInfo currentSkin;

		[SerializeField]
		private int startBallCount = 5;

		public float trailResolution = 0.1f;
		public float spacing = 0.75f;
		public float spacingScale = 1.0f;
		public float headDirectionSmoothTime = 0.05f;

		/// <summary>
		/// Trail polyline, newest first: index 0 follows the head every frame, later entries are
		/// frozen samples at least trailResolution apart, trimmed to what the body needs.
		/// </summary>
		private List<Vector3> points = new List<Vector3> ();
		/// <summary>
		/// Chain from head to tail; the head is the ball at index 0 once SetMainBall has run.
		/// </summary>
		private List<Ball> balls = new List<Ball> ();

		public static BallSnake Instance { get { return instance; } }
		public List<Ball> Balls { get { return balls; } }
		public int BallCount { get { return balls.Count; } }
		public Ball MainBall { get { return mainBall; } }
		public int StartBallCount { get { return startBallCount; } set { startBallCount = value; } }
		public float TopY { get { return mainBall.transform.position.y + mainBall.Radius; } }
		public float DistanceTraveled { get { return MainBall.transform.position.y; } }

		/// <summary>
		/// Effective gap between ball centres, e.g. 0.75 * 1.0 = 0.75 with the field defaults;
		/// spacing itself is overwritten from the skin in OnAwake and UpdataSkin.
		/// </summary>
		private float Spacing { get { return spacing * spacingScale; } }

		public void Give (int ballValue)
		{

			// In color mode the chain grows by one and every value shifts one slot toward the tail
			// so the new value lands on the head; e.g. [3,1,-1] given 2 becomes [3,1,-1,2] after
			// CreateBall, then [3,3,1,-1] after the copy loop, then [2,3,1,-1].
			if (ColorModeManager.ModeEnabled) {
				CreateBall (ballValue);
				for (int i = balls.Count - 2; i >= 0; i--) {
					balls [(i + 1) % balls.Count].Value = balls [i].Value;
				}
				balls [0].Value = ballValue;

			} else {
				// Otherwise ballValue is a count: that many skinned balls are appended at the
				// tail, then every ball is renumbered by its index.
				CreateBalls (ballValue);
				UpdateSnakeBallsValue ();
			}

			OnSnakeLengthChange ();
		}

		public bool CanHit (Ball ball)
		{
			// Only the current head takes hits; Hit ignores body balls.
			return ball == mainBall;
		}

		/// <summary>
		/// Removes the head after a hit: returns false for a non-head ball, otherwise drops
		/// balls[0] and either promotes the next ball or, with none left, records the death and
		/// ends the game.
		/// </summary>
		public bool Hit (Ball ball, Block block)
		{
			if (!CanHit (ball))
				return(false);
			// Syncs trail and body first so the positions read below belong to this frame.
			UpdateSnake ();
			Vector3 deathPosition = Vector3.zero;
			if (balls.Count > 0) {
				// This local shadows the field; the field is only written when the snake dies, and
				// OnContinue relaunches from it.
				deathPosition = balls [0].movementController.Position_Visual;
				balls.RemoveAt (0);
                //特殊处理头部有脸，身体两节存在的
                if (currentSkin.bodyElementCount==3&&balls.Count>=2)
                {
                    Sprite sprite = Resources.Load<Sprite>("Skin/Sprite/"+currentSkin.skinIndex+"/0");
                    // After the removal balls[1] is the first body ball behind the new head,
                    // matching the balls[1] step at the end of CreateBalls(int).
                    balls[1].GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, sprite);
                }
            }
            if (balls.Count <= 0) {
				this.deathPosition = deathPosition;
				this.deathBlock = block;
				// BallMovementManager.disableGameOverAtDeath suppresses only the GameOver call;
				// death position and block are still stored.
				if (!BallMovementManager.Instance.disableGameOverAtDeath)
					Game.Instance.GameOver ();
			} else {
				Vector3 mainBallPosition = balls [0].movementController.Position_Visual;

				// remove points
				Vector3 direction = (deathPosition - mainBallPosition).normalized;
				// Walks the trail from the front and stops at the first point not ahead of the new
				// head along direction (dot >= 0); points before the last ahead-point are dropped,
				// and that one is kept and overwritten below. E.g. points 0, 1, 2 ahead and 3
				// behind give lastIndexToRemove 2, so 0 and 1 go and the old point 2 becomes index
				// 0.
				int lastIndexToRemove = 0;
				for (int i = 0; i < points.Count; ++i) {
					if (Vector3.Dot (mainBallPosition - points [i], direction) >= 0)
						break;
					lastIndexToRemove = i;
				}
				points.RemoveRange (0, lastIndexToRemove);

				// The new head moves to the dead head's x at its own y, and the trail restarts there.
				mainBallPosition.x = deathPosition.x;
				SetMainBall ();
				// The Position_Physical setter moves both rigidbody and transform, so the
				// Position_Visual read in UpdateSnake sees the new spot at once.
				mainBall.movementController.Position_Physical = mainBallPosition;
				points [0] = mainBallPosition;

				// Relays the body behind the promoted head within the same frame.
				UpdateSnake ();

				UpdateSnakeBallsValue ();
			}

			OnSnakeLengthChange ();
			return(true);
		}

		protected override void OnLoadGame ()
		{
			LaunchSnake (transform.position);
		}

		protected override void OnAwake ()
		{
			// Picks the SkinInfo whose skinIndex matches the saved skin; spacing is taken from it
			// before any ball is laid out.
			int index=SkinConfig.Instance.Infos.FindIndex(s=>s.skinIndex==PrefData.GetCurrentSkin());
            Debug.Log("UpdataSkin"+index);
            currentSkin = SkinConfig.Instance.Infos[index];
            spacing = currentSkin.Spacing;
            // The first instance registers and listens for continues; any later one destroys its
            // own GameObject.
            if (instance == null) {
				instance = this;
				ContinueManager.onContinue += OnContinue;
			} else {
				Debug.LogWarning ("A singleton can only be instantiated once!");
				Destroy (gameObject);
			}
		}

		protected override void OnAwakeEnd ()
		{
			// Only the registered instance clears the static reference, so a destroyed duplicate
			// leaves the live one in place.
			if (instance == this)
				instance = null;

			ContinueManager.onContinue -= OnContinue;
		}

		private void LateUpdate ()
		{
			// After game over the trail and body stay frozen where the head died.
			if (Game.Instance.IsGameOver)
				return;
			UpdateSnake ();
		}

		/// <summary>
		/// In normal mode a ball's value is its position in the chain: head 0, next 1, and so on.
		/// </summary>
		private void UpdateSnakeBallsValue ()
		{
			if (ColorModeManager.ModeEnabled)
				return;
			
			for (int i = 0; i < balls.Count; i++)
				balls [i].ForceSetValue (i);
		}

		/// <summary>
		/// Rebuilds the trail from the head and places every body ball on it; needs LaunchSnake to
		/// have seeded points and set mainBall.
		/// </summary>
		private void UpdateSnake ()
		{

			if (points.Count <= 0)
				return;

			//判断对应皮肤类型，来加入偏移量，使得对应的皮肤有主皮肤
            if (currentSkin.skinKind== SkinKind.HeadBigger&&currentSkin.bodyElementCount==3)
            {
                if(currentSkin.skinType== SkinType.MGDZ|| currentSkin.skinType == SkinType.BFX)
                {
                    // Offsetting points[0] below the head shifts the whole trail, and so every
                    // body ball, down by 0.15 or 0.1 relative to the head.
                    points[0] = mainBall.movementController.Position_Visual + new Vector3(0.0f, -0.15f, 0);
                }
                else
                {
                    points[0] = mainBall.movementController.Position_Visual + new Vector3(0.0f, -0.1f, 0);
                }

            }
            else
            {
                points[0] = mainBall.movementController.Position_Visual;
            }
			// separate points
			if (points.Count == 1 || (points [0] - points [1]).sqrMagnitude >= trailResolution * trailResolution) {
				points.Insert (1, points [0]);
			}

			// snake orientation
			if (snakeOrientationMode == ESnakeOrientationMode.NoChange)
				mainBall.ballImage.transform.up = Vector3.up;
			else {
				// The head faces its travel direction: x from the rigidbody, y from the
				// controller's smoothed vertical velocity, z dropped; a standing head faces up.
				Vector3 velocity = mainBall.movementController.rigidbodyComponent.velocity;
				velocity.y = mainBall.movementController.VerticalVelocity;
				velocity.z = 0;
				Vector3 targetUp = velocity != Vector3.zero ? velocity : Vector3.up;

				if (useSmoothForHeadDirection) {
					float targetAngle = Angle2DUtility.Angle (mainBall.ballImage.transform.up);
					float toAngle = Angle2DUtility.Angle (targetUp);
					// currentHeadAngleVelocity carries SmoothDampAngle's state between frames;
					// LaunchSnake resets it to zero.
					targetAngle = Mathf.SmoothDampAngle (targetAngle, toAngle, ref currentHeadAngleVelocity, headDirectionSmoothTime);
					mainBall.ballImage.transform.up = Angle2DUtility.VectorFromAngle (targetAngle);
				} else
					mainBall.ballImage.transform.up = targetUp;
			}

			// update balls transforms
			int ballIndex = 1;
			// progressSpacing is the distance still needed before the next ball, starting one
			// spacing behind the head and carried across segments. E.g. spacing 0.75 over 0.5-long
			// segments: no ball in the first, 0.25 still needed; a ball 0.25 into the second,
			// whose last 0.25 leaves 0.5 needed in the third.
			float currentSpacing = Spacing;
			float progressSpacing = currentSpacing;
			int j = 0;
			for (; j < points.Count - 1 && ballIndex < balls.Count; j++) {
				Vector3 a = points [j];
				Vector3 b = points [j + 1];
				float remainingDistance = (b - a).magnitude;
				// Duplicate samples, like the two LaunchSnake seeds, give zero-length segments
				// that are skipped.
				if (remainingDistance <= 0)
					continue;
				Vector3 directionNormalized = (b - a).normalized;
				Vector3 point = a;

				for (int ballCount=balls.Count; progressSpacing <= remainingDistance && ballIndex < ballCount; ballIndex++, progressSpacing = currentSpacing) {
					point += directionNormalized * progressSpacing;
					remainingDistance -= progressSpacing;
					Ball ball = balls [ballIndex];
					ball.transform.position = point;
					Vector3 up = Vector3.zero;
					if (snakeOrientationMode == ESnakeOrientationMode.NoChange) {
						up = Vector3.up;
					} else {
						Ball previousBall = balls [ballIndex - 1];
						Ball nextBall = null;
						switch (snakeOrientationMode) {
						// LookNextBall points each ball from itself toward the ball ahead;
						// FollowTangent uses the balls ahead and behind, and the tail falls back
						// to itself.
						case ESnakeOrientationMode.LookNextBall:
							nextBall = ball;
							break;
						case ESnakeOrientationMode.FollowTangent:
							if (ballIndex <= ballCount - 2) {
								nextBall = balls [ballIndex + 1];
							} else {
								nextBall = ball;
							}
							break;
						}
						Vector3 direction = previousBall.transform.position - nextBall.transform.position;
						if (direction != Vector3.zero) {
							up = direction;
						} else {
							up = Vector3.up;
						}
					}
					ball.ballImage.transform.up = up;
				}
				// Passes the part of the spacing this segment did not cover on to the next one.
				progressSpacing -= remainingDistance;
			}

			Vector3 lastPoinPosition = points [points.Count - 1];
			// Balls the trail is too short for, as right after LaunchSnake, are stacked on its
			// last point until the head has moved far enough.
			for (int i = ballIndex; i < balls.Count; i++) {
				balls [i].transform.position = lastPoinPosition;
			}
			// j is one past the start of the last segment used, so after ++j the trim keeps that
			// segment's end point and drops older samples; with a single ball only points[0]
			// remains.
			++j;
			if (j < points.Count) {
				points.RemoveRange (j, points.Count - j);
			}
		}

		void OnDrawGizmos ()
		{
			// Draws the trail polyline in the editor.
			for (int i = 0; i < points.Count - 1; i++) {
				Vector3 a = points [i];
				Vector3 b = points [i + 1];

				Gizmos.DrawLine (a, b);
			}
		}

		/// <summary>
		/// Reloads the saved skin, rebuilds the snake at this object's position with the new
		/// sprites and spacing, then calls BallItemFactory.RealClear.
		/// </summary>
		public void UpdataSkin()
		{
			int index = SkinConfig.Instance.Infos.FindIndex(s => s.skinIndex == PrefData.GetCurrentSkin());
            Debug.Log("UpdataSkin" + index);
            currentSkin = SkinConfig.Instance.Infos[index];
            spacing = currentSkin.Spacing;
            LaunchSnake(transform.position);
            BallItemFactory.Instance.RealClear();
        }

		/// <summary>
		/// Rebuilds the chain, puts the head at position and seeds the trail with two copies of it
		/// so UpdateSnake has a first segment.
		/// </summary>
		public void LaunchSnake (Vector3 position)
		{
			points.Clear ();
			CreateBalls ();
			SetMainBall ();
			mainBall.movementController.Position_Physical = position;
			points.Add (mainBall.movementController.Position_Visual);
			points.Add (points [0]);

			UpdateSnakeBallsValue ();
			OnSnakeLengthChange ();

			currentHeadAngleVelocity = 0;
		}

		/// <summary>
		/// Makes balls[0] the head: registers it with BallManager, enables its movement controller,
		/// swaps in the head sprite and size, and makes its collider non-trigger.
		/// </summary>
		private void SetMainBall ()
		{
            mainBall = balls[0];
            BallManager.Instance.SetMainBall(mainBall);
            mainBall.movementController.Active = true;

            Sprite headImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/head");
            mainBall.GetComponent<BallImage>().UpdateBallImg(currentSkin.HeadSizeDelta, headImageSprite);

            mainBall.GetComponent<SphereCollider>().isTrigger = false;
		}

		/// <summary>
		/// Unregisters the head from BallManager before returning each ball through
		/// DestroyPoolInstance.
		/// </summary>
		private void ClearBalls ()
		{
            BallManager.Instance.SetMainBall(null);
			foreach (Ball ball in balls)
				ball.DestroyPoolInstance ();
			balls.Clear ();
        }

		private void CreateBalls ()
		{
            ClearBalls();
            if (ColorModeManager.ModeEnabled) {
				int colorCount = ColorModeManager.Instance.ColorCount;
				// E.g. 3 colors and startSequenceCount 2 give values 0,1,2,0,1,2 and then a -1
				// tail ball, seven balls in all.
				int sequenceCount = colorCount * ColorModeManager.Instance.startSequenceCount;
				for (int i = 0; i < sequenceCount; ++i) {
					CreateBall (i % colorCount);
				}
				CreateBall (-1);
			} else
				CreateBalls (startBallCount);
		}

		/// <summary>
		/// Appends ballCount skinned balls without clearing, which is how Give grows the chain;
		/// SetMainBall later replaces the head's sprite.
		/// </summary>
		private void CreateBalls (int ballCount)
        {
            //判断有主皮肤 身体加两个皮肤的，需要先调整最后一个尾部皮肤，并创建新的身体，替换最后一个身体
            if (currentSkin.skinKind == SkinKind.HeadBiggerAndTail && balls.Count > 1)
            {
                //有主皮肤情况，身体只有两节
                if (currentSkin.bodyElementCount == 1)
                {
                    Sprite bodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/0");
                    Util.GetLast<Ball>(balls).GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, bodyImageSprite);
                }
                //有主皮肤情况，身体三节
                else if(currentSkin.bodyElementCount == 2)
                {
                    // The old tail at index balls.Count-1 takes that index's parity, so body sprites 0
                    // and 1 keep alternating along the chain.
                    Sprite bodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex +"/"+ (balls.Count - 1)%2);
                    Util.GetLast<Ball>(balls).GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, bodyImageSprite);
                }
            }
            for (int i=0;i < ballCount;++i)
            {
                Ball ball = BallFactory.Instance.CreateBall();
                ball.BallSnake = this;
                ball.movementController.Active = false;
                // Sprites load from Skin/Sprite/<skinIndex>/<name>; every new ball uses
                // BodySizeDelta whichever sprite it gets.
                switch (currentSkin.bodyElementCount)
                {
                    //情况1  只有一个头
                    case 0:
                        Sprite headImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/head");
                        ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, headImageSprite);
                        break;
                    //情况2 只有一个身体
                    case 1:
                        Sprite bodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/0");
                        ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, bodyImageSprite);
                        break;
                    //情况3 有一个头和一个身体
                    case 2:
                        if (currentSkin.skinKind==SkinKind.HeadBigger)
                        {
                            Sprite HeadImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/head");
                            ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, HeadImageSprite);
                        }
                        else
                        {
                            // balls.Count is the index the new ball will take, so even and odd
                            // positions alternate between sprites 0 and 1.
                            Sprite BodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/" + balls.Count % 2);
                            ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, BodyImageSprite);
                        }
                        break;
                    //情况4 头和身体都包含自己的图片
                    case 3:
                        if(currentSkin.skinKind!= SkinKind.HeadBodySame)
                        {
                            if (currentSkin.skinKind == SkinKind.HeadBigger)
                            {
                                Sprite BodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/" + 0);
                                ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, BodyImageSprite);
                            }
                            else
                            {
                                Sprite BodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/" + 1);
                                ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, BodyImageSprite);
                            }
                        }
                        else
                        {
                            Sprite BodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/" + 0);
                            ball.GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, BodyImageSprite);
                        }
                        break;
                }




                balls.Add (ball);
				// Each newer ball moves to the front of its parent's children, so tail-ward balls
				// come before the head in sibling order.
				ball.transform.SetAsFirstSibling ();
			}

            //头部主皮肤，身体尾部也有皮肤的，要在最后加上一个新的尾部图片
            if(currentSkin.skinKind == SkinKind.HeadBiggerAndTail)
            {
                // The last ball, new or existing, gets the end sprite; the next call's first step
                // turns it back into a body sprite.
                Sprite bodyImageSprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/end");
                Util.GetLast<Ball>(balls).GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, bodyImageSprite);
            }

            //特殊处理头部有脸，身体两节存在的
            if (currentSkin.bodyElementCount == 3&& balls.Count>2)
            {
                Sprite sprite = Resources.Load<Sprite>("Skin/Sprite/" + currentSkin.skinIndex + "/0");
                balls[1].GetComponent<BallImage>().UpdateBallImg(currentSkin.BodySizeDelta, sprite);
            }
        }

		/// <summary>
		/// Color-mode ball: takes an explicit value and keeps the factory's image, with movement
		/// off like every body ball.
		/// </summary>
		private void CreateBall (int ballValue)
		{
			Ball ball = BallFactory.Instance.CreateBall ();
			ball.Value = ballValue;
			ball.BallSnake = this;
			ball.movementController.Active = false;
			balls.Add (ball);
			ball.transform.SetAsFirstSibling ();
		}

		private void OnContinue ()
		{
            Debug.Log("OnContinue");
			// Continue restarts from where the head died and kills the block it died on if that
			// pool instance is still live.
			LaunchSnake (deathPosition);
			if (deathBlock != null && !deathBlock.PoolInstanceIsDestroyed)
				deathBlock.Kill (false);
		}

		private void OnSnakeLengthChange ()
		{
			if (onSnakeLengthChange != null) {
				onSnakeLengthChange ();
			}
		}
	}
}
