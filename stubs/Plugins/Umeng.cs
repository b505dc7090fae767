// Stand-in for the Umeng analytics SDK (Umeng.GA): each call prints one line instead of reporting.
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        public enum BonusSource
        {
            Source1 = 1, Source2, Source3, Source4, Source5, Source6, Source7, Source8, Source9, Source10
        }

        public static void StartLevel(string level)
        {
            Debug.Log("[Umeng] StartLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Debug.Log("[Umeng] FinishLevel " + level);
        }

        public static void FailLevel(string level)
        {
            Debug.Log("[Umeng] FailLevel " + level);
        }

        public static void Bonus(string item, int amount, double price, BonusSource source)
        {
            Debug.Log("[Umeng] Bonus " + item + " " + amount + " " + price + " " + source);
        }
    }
}
