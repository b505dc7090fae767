/*
 * Sets StartBallCount on the BallSnake of this GameObject from an int skin value. The BallSnake is
 * cached after the first lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_SnakeStartBallCount")]
	public class SkinItemApplicator_SnakeStartBallCount : SkinItemApplicator_IntBase {
		
		private BallSnake ballSnake;

		protected override void OnIntChange(int value) {

			if(ballSnake == null) {
				ballSnake = this.GetComponent<BallSnake>();
			}

			ballSnake.StartBallCount = value;
		}
	}
}
