// The maker's SDK facade; its ad, share and analytics services are plain stand-ins here (ads always ready, share always done, analytics print a line). Pay goes through the project's PayBase channels.
using System;
using System.Collections.Generic;
using BelviNia.EvviTec.Ads;
using BelviNia.EvviTec.Pay;
using BelviNia.Rate;
using LitJson;
using UnityEngine;

/// <summary>
/// Lives on the scene GameObject named "TJSDK", the object the Java side's UnitySendMessage
/// calls with OnPayResult. Setup reads Resources/TJSDK/SDKConfig (JSON) and starts the pay channel
/// it names.
/// </summary>
public class TJSDKBase : MonoBehaviour
{
    const string ConfigPath = "TJSDK/SDKConfig";

    public static TJSDKBase Instance { get; private set; }

    /// <summary>
    /// Set by a test to make every ad (banner and interstitial) end unwatched.
    /// </summary>
    public static bool AdsFail;

    public JsonData SDKConfig { get; private set; }

    public string sharePath;

    public bool IsAdRemoved { get; private set; }

    public bool IsBannerShown { get; private set; }

    public int AwakeTime { get; private set; }

    PayBase payChannel;

    AdLocation.AdLocState adLocState = AdLocation.AdLocState.UnInit;

    /// <summary>
    /// Instance keeps pointing at the old object while a scene reload destroys it, so pages that
    /// close the banner in their OnDestroy still reach it; the reloaded scene's copy takes over.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    public void Setup()
    {
        SDKConfig = JsonMapper.ToObject(Resources.Load<TextAsset>(ConfigPath).text);
        sharePath = (string)SDKConfig["SharePath"];
        adLocState = (AdLocation.AdLocState)Enum.Parse(typeof(AdLocation.AdLocState), (string)SDKConfig["AdLocState"]);
        AdLocation.miniAdsValue = (float)(double)SDKConfig["MiniAdsValue"];

        JsonData pay = SDKConfig["Pay"];
        string[] keys = new string[pay["Keys"].Count];
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i] = (string)pay["Keys"][i];
        }
        payChannel = (PayBase)Activator.CreateInstance(typeof(PayBase).Assembly.GetType("BelviNia.EvviTec.Pay." + (string)pay["Channel"], true));
        payChannel.Init(keys);
    }

    public void PayAndroid(string price, string productName, string desc, Action<bool> cb)
    {
        payChannel.Pay(price, productName, desc, cb);
    }

    /// <summary>
    /// The pay channel's answer: "0|…" paid, "1" failed, "-1" cancelled, "restore|…".
    /// </summary>
    public void OnPayResult(string result)
    {
        payChannel.OnPayResult(result);
    }

    public bool IsInsertReady()
    {
        return true;
    }

    public void ShowInsert(Action<bool> cb = null, Dictionary<string, string> param = null)
    {
        Debug.Log("[TJSDK] interstitial shown");
        cb?.Invoke(!AdsFail);
    }

    public bool IsBannerReady()
    {
        return true;
    }

    public void ShowBanner(Action<bool> cb)
    {
        IsBannerShown = !AdsFail;
        cb?.Invoke(!AdsFail);
    }

    public void CloseBanner()
    {
        IsBannerShown = false;
    }

    public void RemoveAd()
    {
        IsAdRemoved = true;
        IsBannerShown = false;
    }

    /// <summary>
    /// The ad service's sleep/resume setting (999 once ads are bought off); only recorded here.
    /// </summary>
    public void SetAwakeTime(int time)
    {
        AwakeTime = time;
    }

    public AdLocation.AdLocState GetAdLocState()
    {
        return adLocState;
    }

    public void Share(string title, string content, string imagePath, string url, Action<bool> cb, Dictionary<string, string> param = null)
    {
        Debug.Log("[TJSDK] share: " + title + " | " + content + " | " + imagePath + " | " + url);
        cb?.Invoke(true);
    }

    public void RateGame(RateApp.Channel channel)
    {
        RateApp.RateGame(channel);
    }

    public void AnalyzeEvent(string id, Dictionary<string, string> param = null)
    {
        Debug.Log("[Analytics] event " + id);
    }

    public void AnalyzePay(string money, string product, Dictionary<string, string> param = null)
    {
        Debug.Log("[Analytics] pay " + money + " " + product);
    }
}
