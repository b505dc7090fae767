/*
 * Shows or hides a banner close button and keeps that choice in the static showClose flag, so each
 * new instance applies it again in Awake. Show also moves this object to the last sibling so it is
 * drawn above the others. Clicks go to the current scene's no-ads handler.
 */
using DG.Tweening;
using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CloseBannerManager : MonoBehaviour
{
    public GameObject closeBtn;
    public static bool showClose = false;
    public static CloseBannerManager Instance;

    private void Awake()
    {
        Instance = this;
        if (showClose)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Show()
    {
        showClose = true;
        transform.SetAsLastSibling();
        closeBtn.gameObject.SetActive(true);
    }

    public void Hide()
    {
        showClose = false;
        closeBtn.gameObject.SetActive(false);
    }

    public void CloseButtonClick ()
    {
        // Only StartView and EndView handle the click; in any other scene it does nothing.
        if(UISceneManager.Instance.GetCurSceneName() == UISceneManager.SceneName.StartView)
        {
            UISceneManager.Instance.GetCurSceneObj().GetComponent<StartView>().removeAdBtn.GetComponent<NoAdButton>().NoAd();
        }
        else if (UISceneManager.Instance.GetCurSceneName() == UISceneManager.SceneName.EndView)
        {
            UISceneManager.Instance.GetCurSceneObj().GetComponent<EndView>().NoAds();
        }
    }

    public void SetAsLastSibling()
    {
        transform.SetAsLastSibling();
    }
}
