/*
 * Writes a float skin value into the spacingScale of the BallSnake on the same GameObject. The
 * BallSnake is looked up on the first change and cached.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_BallSpacingScale")]
	public class SkinItemApplicator_BallSpacingScale : SkinItemApplicator_FloatBase {
	
		private BallSnake ballSnake;

		protected override void OnFloatChange(float value) {
			
			if(ballSnake == null) {
				ballSnake = this.GetComponent<BallSnake>();
			}
			
			ballSnake.spacingScale = value;
		}
	
	}
}
