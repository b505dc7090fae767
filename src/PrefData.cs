using System;
using System.Collections.Generic;
using SnakeBalls;
using UnityEngine;

/// <summary>
/// The player's saved progress, kept in PlayerPrefs. Ownership of a skin is stored under the bare
/// skin index as a string ("false" = not locked), which is what GiftPackage reads back right after
/// BoughtSkin. "UnlockAll", "isgame" and "FirstPay" are the keys that callers also read or write
/// themselves. ADTimes is the count of watched coin ads, kept under "ADTimes" where callers also read and write it.
/// </summary>
public static class PrefData
{
    public const int DefaultSkin = 0;

    const string CoinsKey = "Coins";
    const string CurrentSkinKey = "CurrentSkin";
    const string PriceMinKey = "PriceMin";
    const string NoADKey = "NoAD";
    const string PayReviveKey = "PayRevive";
    const string UnlockAllKey = "UnlockAll";
    const string FirstPayKey = "FirstPay";
    const string IsGameKey = "isgame";
    const string GiftPackageKey = "GiftPackage_";
    const string UseGameThemeKey = "UseGameTheme";
    const string GameThemeKey = "GameThemeUnlocked_";

    /// <summary>
    /// Coin prices of the themes, in GameTheme order. Base is free and owned from the start.
    /// </summary>
    static readonly int[] gameThemePrices = { 0, 500, 300, 300, 300 };

    public static event Action CoinChange;

    public static int ADTimes
    {
        get { return PlayerPrefs.GetInt("ADTimes", 0); }
        set { PlayerPrefs.SetInt("ADTimes", value); }
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt(CoinsKey, 0);
    }

    public static void AddCoins(int coins)
    {
        PlayerPrefs.SetInt(CoinsKey, GetCoins() + coins);
        CoinChange?.Invoke();
    }

    public static void ReduceCoins(int coins)
    {
        PlayerPrefs.SetInt(CoinsKey, GetCoins() - coins);
        CoinChange?.Invoke();
    }

    public static int GetCurrentSkin()
    {
        return PlayerPrefs.GetInt(CurrentSkinKey, DefaultSkin);
    }

    public static void UpdateCurrentSkin(int skinIndex)
    {
        PlayerPrefs.SetInt(CurrentSkinKey, skinIndex);
    }

    public static void BoughtSkin(int skinIndex)
    {
        PlayerPrefs.SetString(skinIndex.ToString(), "false");
    }

    /// <summary>
    /// The default skin is owned from the first start.
    /// </summary>
    public static bool IsLockedSkin(int skinIndex)
    {
        return PlayerPrefs.GetString(skinIndex.ToString(), skinIndex == DefaultSkin ? "false" : "true") != "false";
    }

    public static void UnlockAllSkin()
    {
        PlayerPrefs.SetString(UnlockAllKey, "true");
        foreach (SkinInfo info in SkinConfig.Instance.Infos)
        {
            BoughtSkin(info.skinIndex);
        }
    }

    public static bool IsUnlockAllSkin()
    {
        return PlayerPrefs.GetString(UnlockAllKey) == "true";
    }

    /// <summary>
    /// A locked coin skin, picked at random, that the prize machine can still give; -1 when none
    /// is left.
    /// </summary>
    public static int GetLuckdrawSkin()
    {
        List<int> skins = new List<int>();
        foreach (SkinInfo info in SkinConfig.Instance.Infos)
        {
            if (info.skinGetWay == SkinGetWay.coin && IsLockedSkin(info.skinIndex))
                skins.Add(info.skinIndex);
        }
        if (skins.Count == 0)
            return -1;
        return skins[UnityEngine.Random.Range(0, skins.Count)];
    }

    public static void SetPriceMin(int price)
    {
        PlayerPrefs.SetInt(PriceMinKey, price);
    }

    /// <summary>
    /// The cheapest locked skin price that the shop or the last skin bought or drawn stored; before
    /// that, the cheapest locked coin skin in SkinConfig.
    /// </summary>
    public static int GetPriceMin()
    {
        int min = 0;
        foreach (SkinInfo info in SkinConfig.Instance.Infos)
        {
            if (info.skinGetWay == SkinGetWay.coin && IsLockedSkin(info.skinIndex) && (min == 0 || info.skinPrice < min))
                min = info.skinPrice;
        }
        return PlayerPrefs.GetInt(PriceMinKey, min);
    }

    public static bool IsNoAD()
    {
        return PlayerPrefs.GetInt(NoADKey, 0) == 1;
    }

    public static void RemoveAD()
    {
        PlayerPrefs.SetInt(NoADKey, 1);
    }

    /// <summary>
    /// True until a caller stores "false" under "FirstPay" after the first payment.
    /// </summary>
    public static bool IsFirstPay()
    {
        return PlayerPrefs.GetString(FirstPayKey) != "false";
    }

    /// <summary>
    /// Whether the rate prompt may show: true until the rate button stores "false" under "isgame".
    /// </summary>
    public static bool IsGame()
    {
        return PlayerPrefs.GetString(IsGameKey) != "false";
    }

    /// <summary>
    /// A paid revive kept for later ("yes"), as a restored purchase gives; "no" once it is used.
    /// </summary>
    public static bool GetPayRevive()
    {
        return PlayerPrefs.GetString(PayReviveKey) == "yes";
    }

    public static void SetPayRevive(string value)
    {
        PlayerPrefs.SetString(PayReviveKey, value);
    }

    public static bool IsGiftPackage(string key)
    {
        return PlayerPrefs.GetString(GiftPackageKey + key) == "true";
    }

    public static void SetGiftPackage(string key, string value)
    {
        PlayerPrefs.SetString(GiftPackageKey + key, value);
    }

    /// <summary>
    /// Whether every challenge is completed, read from the keys ChallengeCompletionSave writes.
    /// </summary>
    public static bool CheckAllLevelUnlock()
    {
        for (int i = 0; i < ChanllengeGoalData.Instance.goalDataList.Count; i++)
        {
            if (!ChallengeCompletionSave.GetChallengeCompleted(i))
                return false;
        }
        return true;
    }

    public static GameTheme GetUseGameTheme()
    {
        return (GameTheme)PlayerPrefs.GetInt(UseGameThemeKey, (int)GameTheme.Base);
    }

    public static void SetUseGameTheme(GameTheme theme)
    {
        PlayerPrefs.SetInt(UseGameThemeKey, (int)theme);
    }

    public static bool IsUnLockedGameTheme(GameTheme theme)
    {
        return theme == GameTheme.Base || PlayerPrefs.GetInt(GameThemeKey + theme, 0) == 1;
    }

    public static void SetUnLockGameTheme(GameTheme theme)
    {
        PlayerPrefs.SetInt(GameThemeKey + theme, 1);
    }

    public static int GetGameThemePrice(GameTheme theme)
    {
        return gameThemePrices[(int)theme];
    }
}
