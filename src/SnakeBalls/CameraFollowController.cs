/*
 * Makes the camera trail the main ball vertically with smoothing, keeping the vertical gap it had
 * on the first game load. OnLoadGame measures that gap and the starting pose once and restores the
 * pose on later loads. LateUpdate then damps the camera toward the ball every frame.
 */
using UnityEngine;
using GameFramework;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/CameraFollowController")]
	public class CameraFollowController : GameBehaviour {


	    Ball ball;
        
		public float smoothTime = 0.5f;
        float offset;
		
		Vector3 initialPosition;

        float currentVelocity;
		
		// **********************
		// GameBehaviour
		// **********************
        
        protected override void OnLoadGame() {
            if (firstLevelLoad) {
                // Example: camera at y 5 and ball at y 2 give an offset of 3, so the camera
                // settles 3 above the ball.
                offset = transform.position.y - BallManager.Instance.MainBall.movementController.Position_Visual.y;
			    initialPosition = transform.position;
            }
            else {
				transform.position = initialPosition;
				// Clearing the damping velocity stops speed from the last run from carrying into
				// the reset.
				currentVelocity = 0f;
			}
        }


		// **********************
		// Ball Follow
		// **********************
        
		void LateUpdate () {
			UpdateFollow(Time.deltaTime);
			
        }

        void UpdateFollow(float deltaTime) {
            if (BallManager.Instance.MainBall == null) {
                return;
            }

            Vector3 targetPos = BallManager.Instance.MainBall.movementController.Position_Visual;

            /// the camera is at offset from the follow position
            Vector3 position = transform.position;
            // Damping runs in ball space (camera y minus offset) toward the ball's y, then the
            // offset is added back; x and z stay untouched.
            position.y = Mathf.SmoothDamp(position.y - offset, targetPos.y, ref currentVelocity, smoothTime, Mathf.Infinity, deltaTime) + offset;
            transform.position = position;
        }
		
		
	} /// CameraFollowController
	
} /// namespace SnakeBalls
