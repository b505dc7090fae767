using UnityEngine;

namespace BelviNia.EvviTec.Ads
{
    /// <summary>
    /// Stand-in for the maker's mini ad view (its own cross-promotion panel): StartShow prints one
    /// line and shows nothing.
    /// </summary>
    public class TjminiCon
    {
        public static readonly TjminiCon instance = new TjminiCon();

        public void StartShow()
        {
            Debug.Log("[TJ] mini ad view shown");
        }
    }
}
