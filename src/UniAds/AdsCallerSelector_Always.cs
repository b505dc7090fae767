namespace UniAds {
    [UnityEngine.AddComponentMenu("UniAds/AdsCallerSelector_Always")]
    /// <summary>
    /// Implementation of an "AdsCallerSelector" that always selects.
    /// </summary>
    public class AdsCallerSelector_Always : AdsCallerSelector {
        /// <summary>
        /// With several selecting components, whichever Start runs last wins.
        /// </summary>
        protected override bool ShouldSelect { get { return true; } }
    }
}
