/*
 * Dims a challenge icon once its challenge is saved as completed, looking up the flag by the
 * icon's sibling index. The alpha is applied only once, in Start. Completed icons get half alpha
 * and others full, and the image's red, green and blue stay as they were.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/ChallengeIconCompletion")]
    [ExecuteInEditMode]
    public class ChallengeIconCompletion : MonoBehaviour
    {
        public Image canvasGroup;


        public bool debug_ChallengeCompleted;
        public bool ChallengeCompleted {
            get {
                // Reads PlayerPrefs on every access, also in edit mode since the component runs
                // there.
                return ChallengeCompletionSave.GetChallengeCompleted(transform.GetSiblingIndex());
            }
        }
        
        float completedAlpha = 0.5f;
        float notCompletedAlpha = 1f;
        // Use this for initialization
        void Start()
        {
            
            UpdateCompletionState();
        }

        void UpdateCompletionState() {
            UpdateCompletionState(ChallengeCompleted);
        }

        void UpdateCompletionState(bool completed) {
            if (completed) {
                canvasGroup.color = new Color(canvasGroup.color.r, canvasGroup.color.g, canvasGroup.color.b, completedAlpha);
            }
            else {
                canvasGroup.color = new Color(canvasGroup.color.r, canvasGroup.color.g, canvasGroup.color.b, notCompletedAlpha);
            }

        }

    }
}
