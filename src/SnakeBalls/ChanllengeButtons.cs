/*
 * On start, fills the challenge list with 50 ChallengeBlock copies. It then scrolls to the current
 * custom challenge or, otherwise, to the highest completed challenge.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SnakeBalls
{
    public class ChanllengeButtons : MonoBehaviour
    {
        public ChallengeBlock challengeBlockItem;
        public Transform itemParentTrans;
        ChallengeBlock temp;
        public ScrollRect scroll;
        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < 50; i++)
            {
                temp = Instantiate(challengeBlockItem, itemParentTrans);
            }

            int tempInt = 0;
            if (ChallengeManager.CustomChallengeModel)
            {
                tempInt = ChallengeManager.curChallengeIndex - ChallengeManager.curChallengeIndex % 3;
            }
            else
            {
                for (int i = 49; i >= 0; i--)
                {
                    if (ChallengeCompletionSave.GetChallengeCompleted(i))
                    {
                        tempInt = i;
                        break;
                    }
                }
            }

            // Rounding down to a multiple of 3 and dividing by 49 maps index 0 to the top (1.0)
            // and high indices near the bottom. Example: 20 becomes 18, and 1 - 18/49 ≈ 0.633.
            // With nothing completed, the index stays 0.
            tempInt = tempInt - tempInt % 3;

            float value = 1 - tempInt / 49.0f;
            scroll.verticalNormalizedPosition = value;

        }

    }
}
