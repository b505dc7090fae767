/*
 * Shows a gift pack's sprite on this object's Image and applies a purchase result: on success it
 * records the purchase, unlocks skins 14 and 15 (plus 13 and 7 on a first payment), shows a
 * message and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using SnakeBalls;

/// 礼包
public class Gift : MonoBehaviour
{
    Image GiftImg;
    string ShowedGift;

    void Awake()
    {
        // Show relies on this cached Image, so it must run after Awake.
        GiftImg = GetComponent<Image>();
    }

    public void Show(string ShowedGift)
    {
        this.ShowedGift = ShowedGift;
        GiftImg.sprite = Resources.Load<Sprite>("Gift/" + ShowedGift);
    }

    public void Bought()
    {
        switch (ShowedGift)
        {
            case "gift":
                break;
        }
    }

    /// <summary>
    /// 购买礼包结果
    /// </summary>
    public void BughtResult(int result)
    {
        // Result 0 means success and 1 failure; any other value changes nothing.
        if (result == 0)
        {
            PlayerPrefs.SetString("GiftBought", "bought");
            PrefData.BoughtSkin(14);
            PrefData.BoughtSkin(15);
            if (PrefData.IsFirstPay()) // 首冲
            {
                PlayerPrefs.SetString("FirstPay", "false");
                UISceneManager.Instance.PromitMsg("购买成功，获得滑稽兄弟皮肤\n首次充值，获得首充皮肤");
                PrefData.BoughtSkin(13);
                PrefData.BoughtSkin(7);
            }
            else
            {
                UISceneManager.Instance.PromitMsg("购买成功，获得滑稽兄弟皮肤");
            }
            gameObject.SetActive(false);
        }
        else if (result == 1)
        {
            UISceneManager.Instance.PromitMsg("购买失败");
        }
    }
}
