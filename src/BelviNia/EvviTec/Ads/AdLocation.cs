namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// Ad-location switch that the SDK config sets: whether the game may show its ad and rate
    /// prompts (UnInit until TJSDKBase.Setup reads the config), and miniAdsValue, the share (0..1)
    /// of the mini ad view against the interstitial.
    /// </summary>
    public class AdLocation
    {
        public enum AdLocState
        {
            UnInit,
            Open,
            Close,
        }

        public static float miniAdsValue;
    }
}
