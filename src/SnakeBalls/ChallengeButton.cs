/*
 * Press feedback and launch for a challenge tile. Pointer down shrinks the tile and sends its
 * ChallengeBlock value to analytics. A click opens the challenge pop-up for the tile's sibling
 * index and springs the tile back to full size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace SnakeBalls
{
    /// Script attached to chanllenge buttons
    [AddComponentMenu("SnakeBalls/ChallengeButton")]
    public class ChallengeButton : MonoBehaviour, IPointerClickHandler,IPointerDownHandler
	{

		// ***************************
		// IPointerClickHandler
		// ***************************
		
		public void OnPointerClick (PointerEventData eventData)
		{
			ChallengePopUpManager.Instance.popUp.Open(transform.GetSiblingIndex());
			transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
		}

        public void OnPointerDown(PointerEventData eventData)
        {
            transform.DOScale(0.95f, 0.1f);

            // Needs a ChallengeBlock on the same GameObject; the value sent is zero-based.
            string level = GetComponent<ChallengeBlock>().Value.ToString();
            TJSDKBase.Instance.AnalyzeEvent(level, null);
        }
    }
}
