using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/CameraAdaptSizeToKeepSameWidth")]
	[ExecuteInEditMode]
	public class CameraAdaptSizeToKeepSameWidth : MonoBehaviour {
		
		public Camera cameraComponent;
		
		public float width = 10.8f;
		
		// ************************
		// MonoBehaviour
		// ************************
		
		void LateUpdate () {
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;
			
			// A zero width would make the size infinite. This also runs in edit mode.
			if (screenWidth != 0) {
				/// the height should differ depending on screenWidth and screenHeight
				cameraComponent.orthographicSize = (0.5f * width * screenHeight / screenWidth);
			}
			
		} /// LateUpdate
		
	} /// CameraAdaptSizeToKeepSameWidth
	
} /// SnakeBalls
