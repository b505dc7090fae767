/*
 * On each skin change, reads the SkinItem_EBallSpeedMode named by skinItemName and copies its mode
 * into the BallMovementManager on the same GameObject. The manager is cached after the first
 * lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_EBallSpeedMode")]
	public class SkinItemApplicator_EBallSpeedMode : SkinItemApplicatorBase {
	
		private BallMovementManager ballMovementManager;

		protected override void OnSkinChange() {
			SkinItem_EBallSpeedMode item = this.GetSkinItem<SkinItem_EBallSpeedMode>(this.skinItemName);
			
			if(ballMovementManager == null) {
				ballMovementManager = this.GetComponent<BallMovementManager>();
			}
			
			ballMovementManager.ballSpeedMode = item.mode;
		}
	
	}
}
