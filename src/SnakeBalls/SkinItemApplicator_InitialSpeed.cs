/*
 * Passes a float skin value to SetInitialSpeed on the BallMovementManager of this GameObject. The
 * manager is cached after the first lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_InitialSpeed")]
	public class SkinItemApplicator_InitialSpeed : SkinItemApplicator_FloatBase {
	
		private BallMovementManager ballMovementManager;

		protected override void OnFloatChange(float value) {

			if(ballMovementManager == null) {
				ballMovementManager = this.GetComponent<BallMovementManager>();
			}

			ballMovementManager.SetInitialSpeed(value);
		}
	
	}
}
