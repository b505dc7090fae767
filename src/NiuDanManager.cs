/*
 * Runs a daily reward machine that needs an ad: once an interstitial succeeds, a physics shake
 * plays and grants coins or a skin. Its state lives in PlayerPrefs: today's play count, reset when
 * the stored short-date string changes, a cooldown end in ticks, a coin streak and a daily skin
 * flag. Start caches the ball poses, runs CheckTime and polls CheckDate each second, while
 * CheckTimer shows the countdown and re-enables the egg button. Counting a play goes through the
 * playCountInOneDay setter, which starts the cooldown or hides the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using BelviNia.EvviTec.Ads;
using SnakeBalls;

public class NiuDanManager : MonoBehaviour {

    #region Config

    private const int getCoinMin = 5;       //娃娃机获取的金币最小数量
    private const int getCoinMax = 20;      //娃娃机获取的金币最大数量
    private const float getCoinPR = 0.9f;   //娃娃机获取金币的概率

    private const int mustBeThemeCount = 5; //配置连续获不到称号的最大次数

    /// <summary>
    /// This is in seconds: the setter multiplies it by TimeSpan.TicksPerSecond, so each counted
    /// play locks the egg button for one hour.
    /// </summary>
    private const int playCDTime = 3600;    //娃娃机CD间隔时间
    private const int playCountInOneDayMax = 5; //娃娃机一天最多玩几次

    #endregion

    private const string cdTimeKey = "NiuDanCDTime";    //冷却时间的纪录Key
    private const string getCoinTimesKey = "NiuDanCoinTimes";   //获得金币次数的纪录Key
    private const string playCountInOneDayKey = "NiuDanPlayCountInOneDay";  //娃娃机玩的次数的纪录Key
    private const string playDateKey = "NiuDanPlayDateKey"; //娃娃机玩的日期的纪录Key
    /// <summary>
    /// Holds the cooldown end as DateTime.Now ticks written as a string, because PlayerPrefs stores
    /// no long values.
    /// </summary>
    private const string cdTargetTimeKey = "NiuDanCDTargetTime";

    private const string getSkinKey = "NiuDanGetSkin";      //连续获得5次金币获得称号的判断Key

    public GameObject eggButtonObj; //彩蛋按钮物体
    public Button eggButton;
	public Button startPlayButton;

    public GameObject doingButton;  //进行中按钮
    public Text playTimerText;  //button上的计时器文本
    public GameObject NiuDanPanel; //娃娃机页面
    public Transform yaoGan;

	public Transform getRewardPanel;

	public GameObject noAdGo;
	public Button closeNoAdBtn;

	public Text niudanText;
	public Text niudanjiText;
	public Text startButtonText;
	public Text doingButtonText;

    //娃娃机当天已玩的次数
    int playCountInOneDay
    {
        get
        {
            return PlayerPrefs.GetInt(playCountInOneDayKey, 0);
        }
        // Each write saves the count, then either hides the egg button once the count reaches the
        // cap of 5, or stops the shake and starts a fresh cooldown.
        set
        {
            PlayerPrefs.SetInt(playCountInOneDayKey, value);
            if (value >= playCountInOneDayMax)
            {
                HideEggButton();
            }
            else
            {
                StopEggButtonAni();
                // With 3600 s and 10,000,000 ticks per second, the target is 36,000,000,000 ticks
                // after now; the int is widened to long before multiplying.
                PlayerPrefs.SetString(cdTargetTimeKey, (System.DateTime.Now.Ticks + playCDTime * System.TimeSpan.TicksPerSecond).ToString());
                // Stopping by name first keeps a single CheckTimer running; Unity only stops by
                // string a coroutine that was started by string.
                StopCoroutine("CheckTimer");
                StartCoroutine("CheckTimer");
            }
        }
    }

	void Awake ()
	{
		Localization ();

		noAdGo.SetActive (false);

		closeNoAdBtn.onClick.AddListener (() => {
			noAdGo.SetActive (false);
		});
	}

	void Localization ()
	{
		niudanText.text = ZHLocalization.GetString ("key_041");
		niudanjiText.text = ZHLocalization.GetString ("key_041");

		startButtonText.text = ZHLocalization.GetString ("key_007");
		doingButtonText.text = ZHLocalization.GetString ("key_048");
	}

    void Start()
    {
        // Caches each ball's starting local position and rotation, index-matched to rigidbody2Ds,
        // so every draw can reset the machine to the same layout.
        rigidbody2DPos = new Vector3[rigidbody2Ds.Length];
        rigidbody2DRots = new Vector3[rigidbody2Ds.Length];
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2DPos[i] = rigidbody2Ds[i].transform.localPosition;
            rigidbody2DRots[i] = rigidbody2Ds[i].transform.localEulerAngles;
        }

        // CheckTime handles the state at launch once; the polling loop then catches a day rollover
        // while the scene stays open.
        CheckTime();
        StartCoroutine(ForCheckDate());
    }

    IEnumerator ForCheckDate()
    {
        while (true)
        {
            //检查一次是否应该玩的时间
            CheckDate();
            yield return new WaitForSeconds(1);
        }
    }

    void ShowEggButton()
    {
        if (PrefData.IsNoAD())
        {
            return;
        }
        TJSDKBase.Instance.AnalyzeEvent("Twisted_eggs", null);
        eggButtonObj.SetActive(true);
    }

    IEnumerator ChangeCheckAdloc()
    {
        while (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            TJSDKBase.Instance.AnalyzeEvent("Twisted_eggs", null);
            eggButtonObj.SetActive(true);
        }
        else
        {
            eggButtonObj.SetActive(false);
        }
    }

    void HideEggButton()
    {
        eggButtonObj.SetActive(false);
    }

    //打开面板的按钮方法
    public void OpenPanelButton()
    {
        TJSDKBase.Instance.AnalyzeEvent("CDAN", null);
        TJSDKBase.Instance.AnalyzeEvent("Thomas", null);

        NiuDanPanel.gameObject.SetActive(true);
		startPlayButton.gameObject.SetActive (true);
		doingButton.gameObject.SetActive (false);
    }

    //关闭面板的按钮方法
    public void ClosePanelButton()
    {
        NiuDanPanel.gameObject.SetActive(false);
    }

    //碎蛋按钮选中的动画
    void PlayEggButtonAni()
    {
        // Shakes the Image child by up to 36 degrees around z over 3 s with 4 vibrations, looping
        // yoyo until StopEggButtonAni kills it.
        eggButtonObj.transform.Find("Image").transform.DOShakeRotation(3, new Vector3(0, 0, 36), 4, 90).SetLoops(-1, LoopType.Yoyo); ;
    }

    //碎蛋按钮停止选中的动画
    void StopEggButtonAni()
    {
        // Killing the tween leaves the image at whatever angle it reached, so the rotation is
        // zeroed next.
        eggButtonObj.transform.Find("Image").DOKill();
        eggButtonObj.transform.Find("Image").transform.localEulerAngles = Vector3.zero;
    }

    IEnumerator CheckTimer()
    {
        // A missing key parses as 0, so the loop is skipped and the button is enabled at once.
        long cdTargetTime = long.Parse(PlayerPrefs.GetString(cdTargetTimeKey, "0"));
        while (System.DateTime.Now.Ticks < cdTargetTime)
        {
            eggButton.enabled = false;
            // TimeSpan prints as hh:mm:ss.fffffff and the regex strips the fraction, so 59 min
            // 59.5 s shows as 00:59:59.
            playTimerText.text = System.Text.RegularExpressions.Regex.Replace(new System.TimeSpan(cdTargetTime - System.DateTime.Now.Ticks).ToString(), @"\.\d+$", string.Empty);
            yield return new WaitForSeconds(1);
        }
        eggButton.enabled = true;
        int showTime = playCountInOneDayMax - playCountInOneDay;
        playTimerText.text = showTime + "/" + playCountInOneDayMax;
        PlayEggButtonAni();
        yield return 1;
    }

    /// <summary>
    /// Resets a stale day first; then, with plays left, it shows the button and restarts the
    /// countdown, and otherwise hides it.
    /// </summary>
    void CheckTime()
    {
        CheckDate();

        if (playCountInOneDay < playCountInOneDayMax)
        {
            ShowEggButton();
            StopCoroutine("CheckTimer");
            StartCoroutine("CheckTimer");
        }
        else
        {
            HideEggButton();
        }
    }

    void CheckDate()
    {
        // Dates compare as short-date strings; a missing key falls back to 1970-01-01, so a first
        // launch counts as a new day.
        if (PlayerPrefs.GetString(playDateKey, new System.DateTime(1970, 1, 1).ToString("d")) != System.DateTime.Today.ToString("d"))
        {
            PlayerPrefs.SetString(playDateKey, System.DateTime.Today.ToString("d"));
            // The key is written directly because going through the playCountInOneDay setter would
            // store a new one-hour cooldown.
            PlayerPrefs.SetInt(playCountInOneDayKey, 0);
            PlayerPrefs.SetInt(getSkinKey, 0);

            Debug.Log(PlayerPrefs.GetString(playDateKey, System.DateTime.Today.ToString("d")));
            ShowEggButton();
            StopCoroutine("CheckTimer");
            StartCoroutine("CheckTimer");
        }
    }

	//触发广告方法
	public void StartButtonClick()
	{
        TJSDKBase.Instance.AnalyzeEvent("CDAN_SPJL_DJ", null);
        TJSDKBase.Instance.AnalyzeEvent("watch", null);

        // A play counts only after a ready interstitial reports success; otherwise the no-ad
        // notice appears and nothing changes.
        if (TJSDKBase.Instance.IsInsertReady())
        {
            TJSDKBase.Instance.ShowInsert((b) => {
                if (b)
                {
                    playCountInOneDay++;
                    //有插屏之后的方法
                    //停止蛋碎的动画
                    StopEggButtonAni();
                    startPlayButton.gameObject.SetActive(false);
                    doingButton.gameObject.SetActive(true);

                    //检查碎蛋奖励
                    CheckLuckyDraw();

                    if (playCountInOneDay >= playCountInOneDayMax)
                    {
                        HideEggButton();
                    }

                }
                else
                {
                    noAdGo.SetActive(true);
                }
            }, null);
        }else{
            noAdGo.SetActive(true);
        }
    }

    /// <summary>
    /// Coins are 5..20, since the int Range upper bound is exclusive. A skin comes at most once per
    /// day: a 10% roll or, after 5 coin results in a row, for sure, when one is available. The coin
    /// streak is not reset daily.
    /// </summary>
    void CheckLuckyDraw()
    {
        //是否有新皮肤可拿
        int luckHatIndex = PrefData.GetLuckdrawSkin();
        //获得金币数量
        int getCoinNum = Random.Range(getCoinMin, getCoinMax + 1);
        //本次5次的过程内是否已经拿到过衣服
        bool isGetSkin = PlayerPrefs.GetInt(getSkinKey, 0) == 1;
        //已带的连续获得金币的次数
        int getCoinTimes = PlayerPrefs.GetInt(getCoinTimesKey, 0);

        //当没有拿到衣服时，
        //  还有衣服可拿并且概率成功
        //  或
        //  当已带的连续获得金币的次数大于等于5
        if(!isGetSkin && ((Random.Range(0f,1f) <= 0.1f && luckHatIndex >= 0) || (getCoinTimes >= mustBeThemeCount && luckHatIndex >= 0)))
        {
            //如果是因为次数已满需要给衣服，则重置次数
            PlayerPrefs.SetInt(getSkinKey, 1);
            // After a skin the streak starts again from 0, so the next guaranteed skin comes on
            // the draw after 5 more coin results.
            PlayerPrefs.SetInt(getCoinTimesKey, 0);

            //拿皮肤
            StartCoroutine(PlayLuckyDrawAni(1, luckHatIndex));
        }
        else
        {
            //拿金币
            PlayerPrefs.SetInt(getCoinTimesKey, PlayerPrefs.GetInt(getCoinTimesKey, 0) + 1);
            // Type 0 pays coins and type 1 grants a skin; num is the coin amount or the skin
            // index.
            StartCoroutine(PlayLuckyDrawAni(0, getCoinNum));
        }
    }

    public Rigidbody2D[] rigidbody2Ds;
    Vector3[] rigidbody2DPos;
    Vector3[] rigidbody2DRots;

    IEnumerator PlayLuckyDrawAni(int type, int num)
    {
        Debug.Log("开始播放动画");

        // Pulls the lever to 230 degrees in 0.1 s; it tweens to 310 when the shaking ends.
        DOTween.To(() => yaoGan.transform.localEulerAngles, x => yaoGan.transform.localEulerAngles = x, new Vector3(0, 0, 230), 0.1f);
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            // Poses are restored before simulation turns on, so each draw starts from the cached
            // layout.
            rigidbody2Ds[i].transform.localPosition = rigidbody2DPos[i];
            rigidbody2Ds[i].transform.localEulerAngles = rigidbody2DRots[i];
        }
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].simulated = true;
        }

        // Makes 18 passes over every ball, and each ball waits 0.03 to 0.08 s because the int
        // Range gives 3 to 8; with 10 balls that is about 5.4 to 14.4 s of shaking.
        for (int j = 0; j < 18; j++)
        {
            for (int i = 0; i < rigidbody2Ds.Length; i++)
            {
                Debug.Log(i);
                // Only balls below local y 10 get the upward push of 200, so balls still in the
                // air are left to fall.
                if ((rigidbody2Ds[i].GetComponent<RectTransform>().localPosition).y < 10f)
                {
                    rigidbody2Ds[i].AddForce(Vector2.up * 200f);
                }
                yield return new WaitForSeconds(0.01f * Random.Range(3, 9));
            }
        }

        Debug.Log("结束播放动画");

        DOTween.To(() => yaoGan.transform.localEulerAngles, x => yaoGan.transform.localEulerAngles = x, new Vector3(0, 0, 310), 0.1f);

        yield return new WaitForSeconds(1);

        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].simulated = false;
        }

        getRewardPanel.gameObject.SetActive(true);
        getRewardPanel.Find("Light").localEulerAngles = Vector3.zero;
        // Spins the light by -180 degrees every 5 s, linearly and without end, until
        // CloseGetRewardPanel kills the tween.
        getRewardPanel.Find("Light").DOBlendableLocalRotateBy(new Vector3(0, 0, -180), 5, RotateMode.Fast).SetLoops(-1, LoopType.Restart).SetEase (Ease.Linear);

        if (type == 0)
        {
            //金币
            getRewardPanel.Find("Coin").gameObject.SetActive(true);
            getRewardPanel.Find("Snake").gameObject.SetActive(false);

			getRewardPanel.Find("Coin/NumText").GetComponent<Text>().text = "x" + num;

            PrefData.AddCoins(num);
            TJSDKBase.Instance.AnalyzeEvent("7", null);
        }
        else if (type == 1)
        {
            getRewardPanel.Find("Coin").gameObject.SetActive(false);
            getRewardPanel.Find("Snake").gameObject.SetActive(true);
            //皮肤
            int index = SkinConfig.Instance.Infos.FindIndex(s => s.skinIndex == num);
            PrefData.BoughtSkin(num);
            PrefData.UpdateCurrentSkin(num);
            BallSnake.Instance.UpdataSkin();
            UISceneManager.Instance.CoinPriceMin();

            transform.parent.Find("SkinItem").GetComponent<Skin>()
                .Init(SkinConfig.Instance.Infos[index].skinIndex, SkinConfig.Instance.Infos[index].skinPrice, SkinConfig.Instance.Infos[index].skinDes,
                      SkinConfig.Instance.Infos[index].skinGetWay, SkinConfig.Instance.Infos[index].skinKind, SkinConfig.Instance.Infos[index].bodyElementCount,
                      SkinConfig.Instance.Infos[index].skinType);

            getRewardPanel.Find("Snake").GetComponent<NiuDanSkin>()
                .Init(SkinConfig.Instance.Infos[index].skinIndex, SkinConfig.Instance.Infos[index].skinPrice, SkinConfig.Instance.Infos[index].skinDes,
                      SkinConfig.Instance.Infos[index].skinGetWay, SkinConfig.Instance.Infos[index].skinKind, SkinConfig.Instance.Infos[index].bodyElementCount,
                      SkinConfig.Instance.Infos[index].skinType);
        }
    }

    //关闭奖励面板
    public void CloseGetRewardPanel()
    {
        // The light tween is killed before hiding because its loop never ends on its own.
        getRewardPanel.Find("Light").DOKill();
        getRewardPanel.gameObject.SetActive(false);

        ClosePanelButton();
    }
}
