using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/Ball_Collider")]
    public class Ball_Collider : MonoBehaviour {
        public Ball ball;

        #if UNITY_EDITOR
        private void Reset() {
            if (ball == null) {
                Ball b = GetComponent<Ball>();

                if (b == null) {
                    b = GetComponentInParent<Ball>();
                }

                if (b == null) {
                    b = GetComponentInChildren<Ball>();
                }


                ball = b;
            }
        }
        #endif
    }
}
