/*
 * On each skin change, reads the SkinItem_ESnakeOrientationMode named by skinItemName and copies
 * its mode into the BallSnake on the same GameObject, caching the BallSnake.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_SnakeOrientationMode")]
	public class SkinItemApplicator_SnakeOrientationMode : SkinItemApplicatorBase {
		
		private BallSnake ballSnake;

		protected override void OnSkinChange() {
			SkinItem_ESnakeOrientationMode item = this.GetSkinItem<SkinItem_ESnakeOrientationMode>(this.skinItemName);
			
			if(ballSnake == null) {
				ballSnake = this.GetComponent<BallSnake>();
			}
			
			ballSnake.snakeOrientationMode = item.mode;
		}
	}
}
