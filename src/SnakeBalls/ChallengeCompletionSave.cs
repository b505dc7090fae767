/*
 * Keeps per-challenge completion flags in PlayerPrefs, one integer key per index, where 1 means
 * completed and a missing key reads as not completed.
 */
using UnityEngine;

namespace SnakeBalls
{
    public static class ChallengeCompletionSave {

        static string challengeCompleted_keySave = "ChallengeCompleted";

        public static bool GetChallengeCompleted(int index) {
            return PlayerPrefs.GetInt(GetChallengeCompletedKeySave(index), 0) == 1;
        }
        
        public static void SetChallengeCompleted(int index) {
            PlayerPrefs.SetInt(GetChallengeCompletedKeySave(index), 1);
        }

        static string GetChallengeCompletedKeySave(int index) {
            // Index 3 gives the key ChallengeCompleted_3.
            return challengeCompleted_keySave + "_" + index;
        }
        
    }
}
