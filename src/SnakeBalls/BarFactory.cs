/*
 * Pooled singleton that hands out Bar instances parented under barsRoot. A second instance logs a
 * warning and destroys its own GameObject without running the pool's Awake, and the static
 * reference is cleared only when the registered instance is destroyed.
 */
using UnityEngine;
using UniPool;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BarFactory")]
	public class BarFactory : Pool<Bar> {
		public Transform barsRoot;

		public static BarFactory Instance {
			get { return instance; }
		}
		
		private static BarFactory instance;

		public Bar CreateBar() {
			Bar newBall = CreatePoolInstance();
			
			newBall.transform.SetParent(barsRoot, false);

			return newBall;
			
		}
		
		#region MonoBehaviour Messages
		protected override void Awake() {
			if (instance == null) {
				instance = this;

				base.Awake();
			}
			else {
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		private void OnDestroy() {
			if (instance == this) {
				instance = null;	
			}
			
		}
		#endregion
	}
}
