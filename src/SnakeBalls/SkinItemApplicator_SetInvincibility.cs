/*
 * Sets the Invincible flag of the BallMovementManager on this GameObject from a bool skin value.
 * The manager is cached after the first lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_SetInvincibility")]
	public class SkinItemApplicator_SetInvincibility : SkinItemApplicator_BoolBase {
	
		private BallMovementManager ballMovementManager;

		protected override void OnBoolChange(bool value) {

			if(ballMovementManager == null) {
				ballMovementManager = this.GetComponent<BallMovementManager>();
			}

			ballMovementManager.Invincible = value;
		}
	
	}
}
