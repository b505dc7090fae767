/*
 * Forwards a block's physics contacts to hit logic for both the ball and the block. Only contacts
 * whose first normal points mostly upward count, and only if the colliding object carries a
 * Ball_Collider whose ball can currently hit.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/Block_Collider")]
  public class Block_Collider : MonoBehaviour
	{
		public Block block;

		//---------------------------------------------------
		private void OnCollisionEnter(Collision collision)
		{
			UpdateCollision (collision);
		}

		//---------------------------------------------------
		private void OnCollisionStay(Collision collision)
		{
			UpdateCollision (collision);
		}

		//---------------------------------------------------
		private void UpdateCollision(Collision collision)
		{
			// Requires y above 0 and larger than x in magnitude: a normal of (0.6, 0.8) passes,
			// while (0.8, 0.6) or (0, -1) is ignored.
			Vector3 normal = collision.contacts[0].normal;
			if (normal.y <= 0f || Mathf.Abs(normal.x) >= Mathf.Abs(normal.y))
				return;

			Ball_Collider ball_collider = collision.collider.GetComponent<Ball_Collider>();
			if (ball_collider == null)
				return;

			// The manager is notified first, then the ball, then the block, whose Hit may kill the
			// block and return it to the pool.
			if (ball_collider.ball.CanHit)
			{
				BallMovementManager.Instance.NotifyBallHitBlock(block);

				ball_collider.ball.Hit (block);
				block.Hit(ball_collider.ball);
			}
		}
	}
}
