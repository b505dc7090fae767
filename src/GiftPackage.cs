/*
 * Redeems gift codes typed into the input field. CheckPassword finds which of twelve type tokens
 * the code contains and parses the digits left after removing that token. From the type and the
 * number range it grants 300 coins plus a skin, and stores a redemption key in PrefData that is
 * checked before any grant. Status messages go to promptText through the PromitText coroutine,
 * which puts the input hint back after a second. A granted reward is also shown on incentPanel by
 * ShowInfo and stays there until IncentOk hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
public class GiftPackage : MonoBehaviour
{
    ///领批量礼包
    public Text promptText;
    public InputField inputField;
    /// <summary>
    /// Position matters: entry i becomes type number i+1 as a string, so ATCS is "1" and CTBFX is
    /// "12", and the switches in CheckPassword key on those numbers. Reordering or inserting
    /// entries changes which reward every code gets.
    /// </summary>
    private string[] infos = new string[] { "ATCS", "BTCS", "CTCS", "ATMLA", "BTMLA",
        "CTMLA", "SNACKE", "SNACKD", "SNACKS", "SNACKQ", "BTZZX", "CTBFX" }; //兑换码类型
    private static Dictionary<string, int> ed;

    public Text infiText;
    public GameObject incentPanel;
    // The newest prompt; only its coroutine puts the hint back.
    private int promitCount;


    void Awake()
    {
        // Set here and again in OnEnable, so the hint shows on first load and every time the panel
        // is reopened.
        promptText.text = "请在下方输入兑换码";
    }
    void OnEnable()
    {
        promptText.text = "请在下方输入兑换码";
    }

    void OnDisable()
    {
        // Clearing on disable means a reopened panel starts with an empty field instead of the
        // previous code.
        inputField.text = string.Empty;    //让输入框值为空  
    }

    /// <summary>
    /// Reads the field's current text. Codes match by substring, not prefix, so the type token may
    /// sit anywhere in the text. Every failure path shows "兑换码错误！" (wrong code). A stored
    /// redemption key shows "你已经兑换过了！" (already redeemed) and returns before any further grant.
    /// </summary>
    public void CheckPassword()
    {
        string str = inputField.text;
        bool key = false;

        // Any match anywhere in the text is enough. An empty field matches nothing and ends here
        // with the error prompt.
        for (int i = 0; i < infos.Length; i++)       //判断字符串是否属于infos中的任何一个
        {
            if (str.Contains(infos[i]))
            {
                key = true;
            }
        }

        if (key == false)
        {

            StartCoroutine(PromitText("兑换码错误！"));
        }
        else
        {


            // tip holds the type number as text, so the switches below compare strings such as
            // "11", not integers.
            string tip = string.Empty;      //类型的替换值
            string qian = string.Empty;    //字符串str中去除类型的余值
            // When the text holds several tokens, the last matching entry wins, and Replace
            // removes only that token, every time it occurs. Example: "ATMLA0123" matches index 3,
            // giving tip "4" and qian "0123".
            for (int i = 0; i < infos.Length; i++)    //首先判断类型是哪一类，然后将str替换为该文本，然后判断数字是在哪个区间
            {
                if (str.Contains(infos[i]))        //判断字符串是否包含字符串中的任何一个
                {
                    tip = (i + 1).ToString();
                    qian = str.Replace(infos[i], string.Empty);    //将infos[i]替换为空，然后将值赋给数字字符串qian

                }
            }
            int qianInt;
            try
            {
                // int.Parse accepts surrounding whitespace and a sign. It throws on an empty
                // remainder, on letters (including a second token left in the text) and on values
                // beyond int range, and all of these go to the catch. "0123" parses to 123.
                qianInt = int.Parse(qian);   //string转为int 
            }
            catch (Exception ex)
            {
                StartCoroutine(PromitText("兑换码错误！"));
                Debug.Log("兑换码数字错误" + ex);
                return;
            }

            // The first pass covers 1..9999 for types 4, 5, 6, 11 and 12, which give the same
            // reward across the whole range under key tip+"1". Types 5 and 11 grant one skin and 6
            // and 12 another, but each type keeps its own key. Other types hit default here and
            // are handled by the second pass.
            if (qianInt >= 1 && qianInt <= 9999)    //第一个区间
            {
                int t = 1;
                switch (tip)    //判断类型
                {
                    case "11":
                    case "5": //蜘蛛侠皮肤
                        // The redemption key is the type number followed by the range slot t, e.g.
                        // "41" for the ATMLA0123 example. If the key is already stored, this
                        // branch returns with the already-redeemed prompt, so the second pass
                        // never runs.
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(44);
                            StartCoroutine(PromitText("恭喜，兑换成功")); Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            // The key is written only when the skin's own PlayerPrefs entry reads
                            // "false" after BoughtSkin, and only then does the popup list the
                            // skin. Otherwise the popup lists the coins alone. The same pattern
                            // repeats in every case below.
                            if (PlayerPrefs.GetString("44") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n蜘蛛侠皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "12":
                    case "6": //蝙蝠侠皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(41);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("41") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n蝙蝠侠皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "4":
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(43);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("43") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n马里奥皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    default:
                        break;

                }
            }
            else
            {
                // Numbers outside 1..9999 (0, negatives, 10000 and up) show the error here and
                // again in the final else below, since both range checks fail.
                StartCoroutine(PromitText("兑换码错误！"));
            }
            // The second pass splits 1..9999 in two: 1..5000 uses slot t = 1 and 5001..9999 uses
            // slot t = 2. Types 1, 2 and 3 therefore give a different skin in each half, under
            // keys such as "11" and "12". Example: "ATCS6000" gives tip "1", number 6000, key "12"
            // and skin 53.
            if (qianInt >= 1 && qianInt <= 5000)    //第一个区间
            {
                int t = 1;
                switch (tip)    //判断类型
                {
                    case "1":   //小蜜蜂皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            PrefData.BoughtSkin(1);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("1") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n小蜜蜂皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "2":   //兔子皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(9);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("9") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n兔子皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "3":   //冰淇淋皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            PrefData.BoughtSkin(12);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("12") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n冰淇淋皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "7":
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(54);
                            StartCoroutine(PromitText("恭喜，兑换成功")); Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            if (PlayerPrefs.GetString("54") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n小猪佩奇皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "8":
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(57);
                            StartCoroutine(PromitText("恭喜，兑换成功")); Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            if (PlayerPrefs.GetString("57") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n粽子皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "9":
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(56);
                            StartCoroutine(PromitText("恭喜，兑换成功")); Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            if (PlayerPrefs.GetString("56") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n足球皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "10":
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(55);
                            StartCoroutine(PromitText("恭喜，兑换成功")); Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            if (PlayerPrefs.GetString("55") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n彩云皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "4": case "5": case "6": case "11": case "12":   // granted in the 1..9999 range above
                        break;
                    default:
                        StartCoroutine(PromitText("兑换码错误！"));
                        break;

                }
            }
            else if (qianInt >= 5001 && qianInt <= 9999)
            {
                int t = 2;
                switch (tip)    //判断类型
                {
                    case "1":   //小丑皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            PrefData.BoughtSkin(53);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("53") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n\n小丑皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "2":   //圣诞皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            PrefData.BoughtSkin(13);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("13") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n圣诞皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "3":   //熊猫皮肤
                        if (!PrefData.IsGiftPackage(tip + t.ToString()))
                        {
                            PrefData.AddCoins(300);
                            PrefData.BoughtSkin(14);
                            Umeng.GA.Bonus("普通模式", 300, 1, Umeng.GA.BonusSource.Source8);
                            StartCoroutine(PromitText("恭喜，兑换成功"));
                            if (PlayerPrefs.GetString("14") == "false")
                            {
                                PrefData.SetGiftPackage(tip + t.ToString(), "true");
                                ShowInfo("恭喜，你获得\n300金币\n熊猫皮肤");
                            }
                            else
                            {
                                ShowInfo("恭喜，你获得\n300金币");
                            }
                        }
                        else
                        {
                            StartCoroutine(PromitText("你已经兑换过了！"));
                            return;
                        }
                        break;
                    case "4": case "5": case "6": case "11": case "12":   // granted in the 1..9999 range above
                        break;
                    default:
                        StartCoroutine(PromitText("兑换码错误！"));
                        break;

                }
            }
            else
            {
                StartCoroutine(PromitText("兑换码错误！"));
            }

        }
    }

    /// <summary>
    /// Reports event "DHTB" through TJSDKBase, then hides the panel. Deactivating it also runs
    /// OnDisable, which clears the field.
    /// </summary>
    public void CancelClick()
    {
        TJSDKBase.Instance.AnalyzeEvent("DHTB", null);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes only the reward popup; the redeem panel and its prompt stay as they are.
    /// </summary>
    public void IncentOk()
    {
        incentPanel.SetActive(false);
    }

    /// <summary>
    /// Called only from the grant branches, after coins and skin were given. It opens the popup,
    /// reports "DHTB_DH" and fills infiText, so each popup matches one successful redemption.
    /// </summary>
    void ShowInfo(string str)
    {
        incentPanel.SetActive(true);
        TJSDKBase.Instance.AnalyzeEvent("DHTB_DH", null);
        infiText.text = str;
    }

    /// <summary>
    /// Worked example: prompts at 0 s (count 1) and 0.5 s (count 2). At 1 s the first coroutine
    /// sees promitCount 2 and leaves the newer message. The second coroutine restores the hint at
    /// 1.5 s.
    /// </summary>
    IEnumerator PromitText(string str)
    {
        int count = ++promitCount;
        promptText.text = str;
        yield return new WaitForSeconds(1);
        if (count == promitCount)
            promptText.text = "请在下方输入兑换码";
    }
}
