/*
 * Moves one ball by setting its rigidbody velocity each physics step; an inactive controller
 * removes its rigidbody, disables its collider and switches itself off. Horizontal motion follows
 * GameStick drags relative to an anchor set on press, or a swipe direction, while vertical speed
 * eases toward the configured value and slows during sideways motion. BallSnake reads
 * Position_Visual and VerticalVelocity to place and orient the chain.
 */
using System;
using GameFramework;
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu ("SnakeBalls/Ball_MovementController")]
	public class Ball_MovementController : MonoBehaviour
	{
		public System.Action onChangeDirection;
		public Ball ball;
		public Rigidbody rigidbodyComponent;

		/// <summary>
		/// Static, so all controllers share one drag anchor; OnDown sets it to the rigidbody's x on
		/// press.
		/// </summary>
		private static float dragStartHorizontalPosition;
		private float currentHorizontalSmoothVelocity;
		private float currentVerticalSmoothVelocity;
		/// <summary>
		/// The x commanded last step; comparing it with the actual x shows how far physics kept the
		/// ball from the plan.
		/// </summary>
		private float lastCommand_NextHorizontal;
		private float currentVerticalVelocity;
		private bool active;

		public bool Active {
			get {
				return active;
			}
			// Setting false only clears the flag; the next FixedUpdate tears down the rigidbody
			// and disables the component.
			set {
				active = value;
				if (active) {
					enabled = true;
				}
			}
		}

		public Vector3 Position_Physical {
			get {
				return rigidbodyComponent.position;
			}
			set {
				// Writes both so the visual matches physics at once instead of waiting for
				// interpolation.
				rigidbodyComponent.position = value;
				transform.position = value;
			}
		}

		public Vector3 Position_Visual {
			get {
				return transform.position;
			}
		}

		public float VerticalVelocity {
			get {
				return currentVerticalVelocity;
			}
		}

		/// <summary>
		/// Recreates a rigidbody removed on deactivation and resets smoothing so a reactivated ball
		/// starts from rest.
		/// </summary>
		private void OnEnable ()
		{
			if (rigidbodyComponent == null) {
				rigidbodyComponent = gameObject.AddComponent<Rigidbody> ();
			}
			rigidbodyComponent.freezeRotation = true;
			rigidbodyComponent.useGravity = false;
			rigidbodyComponent.interpolation = RigidbodyInterpolation.Interpolate;
			rigidbodyComponent.collisionDetectionMode = CollisionDetectionMode.Continuous;
			ball.sphereCollider.enabled = true;

			GameStick.onDown += OnDown;

			lastCommand_NextHorizontal = Position_Visual.x;
			currentVerticalSmoothVelocity = 0;
			rigidbodyComponent.velocity = Vector3.zero;
			currentVerticalVelocity = 0;
		}

		private void OnDisable ()
		{
			GameStick.onDown -= OnDown;
		}

		private void FixedUpdate ()
		{
			if (!active) {
				if (rigidbodyComponent != null) {
					DestroyImmediate (rigidbodyComponent);
					rigidbodyComponent = null;
					ball.sphereCollider.enabled = false;
				}

				enabled = false;
				return;
			}
			UpdateMovement ();
		}

		private void UpdateMovement ()
		{
			if (!Game.Instance.IsGameStarted)
				return;

			Vector3 velocity = rigidbodyComponent.velocity;
            
			if (BallMovementManager.Instance.useSwipe) {
				velocity = GameSwipe.Instance.CurrentDirection * BallMovementManager.Instance.swipeVelocityMax;

			} else {
				// horizontal
				if (GameStick.Instance.touchButtonController.controlledButton.Pressed) {
					float currentHorizontal = rigidbodyComponent.position.x;
					// If the ball fell short of last step's target, the anchor shifts by the
					// difference, keeping the target relative to where the ball really is.
					if (BallMovementManager.Instance.maxSpeedRectification) {
						float velocityHorizontal = currentHorizontal - lastCommand_NextHorizontal;
						dragStartHorizontalPosition += velocityHorizontal;
					}
					float nextHorizontal = dragStartHorizontalPosition + GameStick.Instance.Horizontal * BallMovementManager.Instance.HorizontalCentimeterToWorldUnit;
					if (BallMovementManager.Instance.normalStickControl) {
						nextHorizontal = currentHorizontal + Mathf.Clamp (GameStick.Instance.Horizontal / BallMovementManager.Instance.normalStickHorizontalAmplitudeInCentimeter, -1, 1) * BallMovementManager.Instance.normalStickHorizontalSpeed * Time.deltaTime;
					}
					float horizontalAmplitudeMax = BallMovementManager.Instance.HorizontalAmplitudeMax;
					float nextHorizontalAbs = Mathf.Abs (nextHorizontal);
					if (nextHorizontalAbs > horizontalAmplitudeMax) {
						// Clamps to ±HorizontalAmplitudeMax and moves the anchor by the same
						// amount, e.g. max 2 and target 2.5 give diff -0.5, so dragging back
						// responds at once.
						float diff = (horizontalAmplitudeMax - nextHorizontalAbs) * Mathf.Sign (nextHorizontal);
						nextHorizontal += diff;
						dragStartHorizontalPosition += diff;
					}
					float newHorizontal = Mathf.SmoothDamp (currentHorizontal, nextHorizontal, ref currentHorizontalSmoothVelocity, BallMovementManager.Instance.HorizontalSmoothTime);
					lastCommand_NextHorizontal = newHorizontal;
					// Velocity that covers the smoothed step in one step; inside FixedUpdate
					// Time.deltaTime is the fixed timestep.
					velocity.x = (newHorizontal - currentHorizontal) / Time.deltaTime;
					if (BallMovementManager.Instance.limitHorizontalSpeed) {
						velocity.x = Mathf.Clamp (velocity.x, -BallMovementManager.Instance.HorizontalSpeedMax, BallMovementManager.Instance.HorizontalSpeedMax);
					}
				} else {
					velocity.x = 0;
				}

				// vertical
				float currentVerticalVelocity = rigidbodyComponent.velocity.y;
				float targetVerticalSpeed = BallMovementManager.Instance.VerticalSpeed;
				// ralentie la monté/descente lors des mouvements horizontaux
				targetVerticalSpeed *= 1 - BallMovementManager.Instance.verticalToHorizontalWeight * Mathf.Clamp01 (Mathf.Abs (velocity.x / BallMovementManager.Instance.verticalToHorizontalTreshold));
				float newVerticalVelocity = Mathf.SmoothDamp (currentVerticalVelocity, targetVerticalSpeed, ref currentVerticalSmoothVelocity, BallMovementManager.Instance.VerticalSmoothTime);
				velocity.y = newVerticalVelocity;
				// Stored for BallSnake's head orientation; the swipe branch leaves it unchanged.
				this.currentVerticalVelocity = newVerticalVelocity;
			}

			rigidbodyComponent.velocity = velocity;
		}

		private void OnDown ()
		{
			if (rigidbodyComponent == null)
				return;
			dragStartHorizontalPosition = rigidbodyComponent.position.x;
			lastCommand_NextHorizontal = Position_Visual.x;
		}
	}
}
