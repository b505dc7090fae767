/*
 * On a trigger overlap with a Ball_Collider, gives this item's Value to that ball's snake and then
 * calls Hit.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallItem_Collider")]
	public class BallItem_Collider : MonoBehaviour
	{
		public BallItem ballItem;

		void OnTriggerEnter(Collider collider)
		{
			var ball1 = collider.GetComponent<Ball_Collider>();
			if(ball1 == null)
			{
				return;
			}

			ball1.ball.BallSnake.Give(ballItem.Value);
			ballItem.Hit();
		}
	}
}
