using UnityEngine;

namespace UniAds {
    [AddComponentMenu("UniAds/AdsCallerSelector")]
    /// <summary>
    /// Abstract selector, to override in children to implement logic.
    /// </summary>
    public abstract class AdsCallerSelector : MonoBehaviour {

        protected virtual bool ShouldSelect { get { return editor_forceSelect; } }

        /// <summary>
        /// To turn off and on when needed
        /// </summary>
        public bool editor_forceSelect = false;

        //monobehaviour function
        private void Start() {
            if (ShouldSelect) {
                // Runs in Start so AdsCallManager's Awake has already set Instance. The AdsCaller
                // must sit on this GameObject; otherwise null is selected, which only terminates
                // the current caller.
                AdsCallManager.Instance.Select(gameObject.GetComponent<AdsCaller>());
            }
        }
    }
}
