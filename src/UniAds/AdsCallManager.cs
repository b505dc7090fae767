using UnityEngine;

namespace UniAds {
    [AddComponentMenu ("UniAds/AdsCallManager")]
    /// <summary>
    /// This singleton calls the different ads subproviders
    /// </summary>
    public class AdsCallManager : MonoBehaviour {

        /// <summary>
        /// The singleton instance
        /// </summary>
        private static AdsCallManager instance;

        /// <summary>
        /// For editor testing
        /// </summary>
        public bool editor_rewardedAdAvailable = true;
        /// <summary>
        /// For editor testing
        /// </summary>
        public bool editor_interstitialAvailable = true;

        /// <summary>
        /// Internal callback to track reward ad results
        /// </summary>
        private System.Action<bool> onRewardAdEnd = null;
        /// <summary>
        /// The currently used AdsCaller
        /// </summary>
        private AdsCaller caller;

        /// <summary>
        /// Null until the first AdsCallManager has run Awake.
        /// </summary>
        public static AdsCallManager Instance { get { return instance; } }
        /// <summary>
        /// The current caller's Banner availability status
        /// </summary>
        public bool BannerAvailable { get { return (Caller != null && Caller.BannerAvailable); } }
        /// <summary>
        /// The current caller's Interstitial availability status
        /// </summary>
        public bool InterstitialAvailable { get { return (Caller != null && Caller.InterstitialAvailable); } }
        /// <summary>
        /// The current caller's rewarded ad availability status
        /// </summary>
        public bool RewardedAdAvailable { get { return (Caller != null && Caller.RewardedAdAvailable); } }
        private AdsCaller Caller { get { return caller; } }

        /// <summary>
        /// Select the Caller for AdsCall singleton, usually handled by "AdsCallerSelector"
        /// </summary>
        public void Select(AdsCaller caller) {
            // The old caller is terminated before the new one is initialized, so two providers are
            // never live together. Passing null just stops ads; reselecting the same caller
            // restarts it.
            if (this.caller != null) {
                this.caller.Terminate();
            }
            this.caller = caller;
            if (this.caller != null) {
                this.caller.Initialize();
            }
        }
        /// <summary>
        /// Request show of a rewarded ad, invokes a callback on success. See also: "RewardedAdAvailable"
        /// </summary>
        public void ShowRewardedAd(System.Action<bool> onRewardedAdEnd) {
            Debug.Log("AdsCallManager : ShowRewardedAd");
            // Stored before the null check. Each request replaces the previous callback, so only
            // the latest requester hears the result; with no caller, none arrives.
            this.onRewardAdEnd = onRewardedAdEnd;
            if (Caller == null) {
                return;
            }
            // The caller receives this manager's wrapper, so the callback stored at that moment is
            // used when the result comes.
            Caller.ShowRewardedAd(OnRewardedAdEnd);
        }
        /// <summary>
        /// Request show of an interstitial ad
        /// </summary>
        public void ShowInterstitial() {
            Debug.Log("AdsCallManager : ShowInterstitial");
            if (Caller == null) {
                return;
            }
            Caller.ShowInterstitial();
        }
        /// <summary>
        /// Request show or hide of a banner
        /// </summary>
        public void ShowBanner(bool visible) {
            Debug.Log("AdsCallManager : ShowBanner : " + visible);
            if (Caller == null) {
                return;
            }
            Caller.ShowBanner(visible);
        }
        /// <summary>
        /// Request destruction of the banner
        /// </summary>
        public void DestroyBanner() {
            Debug.Log("AdsCallManager : DestroyBanner");
            if (Caller == null) {
                return;
            }
            Caller.DestroyBanner();
        }

        //ads method
        protected void OnRewardedAdEnd(bool success) {
            Debug.Log("AdsCallManager : OnRewardedAdEnd : " + success);
            // The callback is never cleared, so any later result invokes it again.
            if (onRewardAdEnd != null) {
                onRewardAdEnd(success);
            }
        }
        //monobehaviour function
        private void Awake() {
            // The static field is never cleared, unlike the template singletons.
            if (instance == null) {
                instance = this;
            }
            else {
                Destroy(gameObject);
            }
        }
    }
}
