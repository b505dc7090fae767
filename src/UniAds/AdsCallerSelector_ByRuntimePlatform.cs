using System.Collections.Generic;
using UnityEngine;

namespace UniAds {
    [AddComponentMenu("UniAds/AdsCallerSelector_ByRuntimePlatform")]
    /// <summary>
    /// Implementation of an "AdsCallerSelector" that selects only if necessary based on the currently running platform.
    /// </summary>
    public class AdsCallerSelector_ByRuntimePlatform : AdsCallerSelector {
        public bool invert = false;
        public List<RuntimePlatform> runtimePlatforms = new List<RuntimePlatform>();

        /// <summary>
        /// Override the selector condition by checking the applications current platform
        /// </summary>
        protected override bool ShouldSelect {
            get {
                // Keeps any true from the base class (its force-select flag) ahead of the platform
                // test.
                if (base.ShouldSelect) {
                    return true;
                }
                // An empty list selects on no platform, or on every platform when invert is set.
                bool contains = runtimePlatforms.Contains(Application.platform);
                // invert makes the list an exclusion list: listing only Android selects on every
                // other platform.
                if (invert) {
                    contains = !contains;
                }
                return contains;
            }
        }
    }
}
