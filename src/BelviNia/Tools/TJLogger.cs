using UnityEngine;

namespace BelviNia.Tools
{
    /// <summary>
    /// Base of the SDK's classes (the pay channels): TJLog and TJLogError print one line each.
    /// </summary>
    public class TJLogger
    {
        public static void TJLog(string msg)
        {
            Debug.Log("[TJ] " + msg);
        }

        public static void TJLogError(string msg)
        {
            Debug.LogWarning("[TJ][Error] " + msg);
        }
    }
}
