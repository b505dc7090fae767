/*
 * Hides itself on wake once ads are already removed. Otherwise NoAd and Recovery start an Android
 * payment through TJSDKBase and, on success, record ad removal, close the banner, remove ads and
 * log a NO_ADS event. NoAdInGame simply forwards to NoAd. Recovery passes a different amount and
 * also shows a success or failure message.
 */
using UnityEngine;
using System;

public class NoAdButton : MonoBehaviour
{
	void Awake()
	{
		if (PrefData.IsNoAD())
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void	NoAd()
	{
		string buyTip = "6元去除广告";
		TJSDKBase.Instance.PayAndroid("6", "去除广告", buyTip, delegate(bool b)
             {
            // The callback receives true only when the payment succeeds. A failed payment does
            // nothing here, so the button stays visible for another try.
            if (b)
            {
                PrefData.RemoveAD();
                TJSDKBase.Instance.CloseBanner();
                TJSDKBase.Instance.SetAwakeTime(999);//用于休眠处理
                TJSDKBase.Instance.RemoveAd();
                TJSDKBase.Instance.AnalyzeEvent("NO_ADS", null);
            }
            else
            {
                 
            }
        });
	}

    public void NoAdInGame()
    {
        NoAd();
    }

    private static Action<bool> eg;
    private static Action<bool> eh;
    public  void Recovery()
    {
        TJSDKBase.Instance.PayAndroid("2", "去除广告", "2元去除广告",
            delegate(bool b)
            {
                if (b)
                {
                    PrefData.RemoveAD();
                    TJSDKBase.Instance.CloseBanner();
                    TJSDKBase.Instance.SetAwakeTime(999);//用于休眠处理
                    TJSDKBase.Instance.RemoveAd();
                    TJSDKBase.Instance.AnalyzeEvent("NO_ADS", null);
                    SnakeBalls.UISceneManager.Instance.PromitMsg("去除广告成功");
                }
                else
                {
                    SnakeBalls.UISceneManager.Instance.PromitMsg("去除广告失败");
                }
            }
        );

    }
}
