/*
 * Passes a float skin value to SetMaxSpeed on the BallMovementManager of this GameObject. The
 * manager is cached after the first lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_MaxSpeed")]
	public class SkinItemApplicator_MaxSpeed : SkinItemApplicator_FloatBase {
	
		private BallMovementManager ballMovementManager;

		protected override void OnFloatChange(float value) {

			if(ballMovementManager == null) {
				ballMovementManager = this.GetComponent<BallMovementManager>();
			}

			ballMovementManager.SetMaxSpeed(value);
		}
	
	}
}
