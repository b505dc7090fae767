/*
 * Runs the shop screen. It fills in localized labels and prices, records through PKListener.State
 * whether it was entered from the start or the end screen, and switches between the skin and theme
 * panels through the isSkinShop property. Coins come from ad rewards capped by the saved ad-watch
 * count and from three fixed purchase packs whose success callbacks add coins. A separate
 * unlock-all purchase marks every listed skin as bought. The coin label stays in sync through
 * PrefData.CoinChange, subscribed in Start and removed in OnDestroy, and through direct refreshes
 * after each grant.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using BelviNia.EvviTec.Ads;
using GameFramework.SimpleGame;

namespace SnakeBalls
{
    public class ShopView : MonoBehaviour
    {
        public Text coinText;

        /// <summary>
        /// Upper limit on rewarded-ad coin grants. WatchAds refuses once PrefData.ADTimes reaches
        /// it, so with 15 the sixteenth request does nothing.
        /// </summary>
        public const int watchAdTimes = 15;

        public static   int adShow = -1;

		public Text Times;

        public GameObject[] buyItems;

        public static ShopView Instance;

        public GameObject allUnlock;
        //文本
        public Text shopTitle;
        public Text shopPrice0;
        public Text shopPrice1;
        public Text shopPrice2;
        public Text watchAdAndDown;
        public Text watchAdPrice;
        public Text unlockAll;
        public Text unlockAllPrice;
        //按钮节点
        public GameObject watchAdGo;

        //皮肤商店和主题商店
        public GameObject skinShopView;
        public GameObject themeShopView;

        //无广告提示节点
        public GameObject noAdGo;

        //三个按钮节点
        public GameObject buttonsGo;

        public Button closeNoAdBtn;

        public Image skinButtonImage;

        public Image themeButtonImage;

        public Text skinButtonText;

        public Text themeButtonText;

        public Text titleText;

        public GameObject image1;

        public GameObject image2;

        public GameObject image3;


        //变量
        bool _isSkinShop = false;
        long ERROREXIT_Time;
        /// <summary>
        /// The setter acts only on a change. It swaps which tab highlight is opaque and which panel
        /// is active. Because the field starts false, assigning true in Start is what first shows
        /// the skin panel; assigning false first would change nothing.
        /// </summary>
        bool isSkinShop
        {
            get
            {
                return _isSkinShop;
            }
            set
            {
                if(_isSkinShop != value)
                {
                    _isSkinShop = value;
                    if(_isSkinShop)
                    {
                        skinButtonImage.color = new Color(1, 1, 1, 1);
                        themeButtonImage.color = new Color(1, 1, 1, 0);
                    }
                    else
                    {
                        skinButtonImage.color = new Color(1, 1, 1, 0);
                        themeButtonImage.color = new Color(1, 1, 1, 1);
                    }
                    skinShopView.SetActive(_isSkinShop);
                    themeShopView.SetActive(!_isSkinShop);
                }
            }
        }

        void Awake()
        {
            Instance = this;

            //文本初始化
            Localization();



            noAdGo.SetActive(false);
            closeNoAdBtn.onClick.AddListener(() =>
            {
                noAdGo.SetActive(false);
            });

            //如果买了无视频
            if(PrefData.IsNoAD())
            {
                watchAdGo.SetActive(false);

                // With ad removal bought, the ad button is hidden and the button row moves down
                // 100 local units. This runs once per Awake, so the offset is applied once per
                // instance.
                Vector3 buttonsPos = buttonsGo.transform.localPosition;
                buttonsGo.transform.localPosition = new Vector3(buttonsPos.x, buttonsPos.y - 100, buttonsPos.z);
            }
        }

        void Localization()
        {
            shopTitle.text = ZHLocalization.GetString("key_014");

            // The prices are a localized prefix plus fixed amounts of 3, 6 and 12, matching the
            // prices BuyCoin sends for the 300, 800 and 2000 coin packs.
            shopPrice0.text = ZHLocalization.GetString("key_015") + "￥"+3;
            shopPrice1.text = ZHLocalization.GetString("key_015") + "￥" + 6;
            shopPrice2.text = ZHLocalization.GetString("key_015") + "￥" + 12;

            watchAdAndDown.text = ZHLocalization.GetString("key_016");
            // The +10 matches the coins WatchAdSuc grants for each ad.
            watchAdPrice.text = "+" +10+ZHLocalization.GetString("key_022");

            unlockAll.text = ZHLocalization.GetString("key_009");
            unlockAllPrice.text = ZHLocalization.GetString("key_015") + "￥" + 30;

            skinButtonText.text = ZHLocalization.GetString("key_050");
            themeButtonText.text = ZHLocalization.GetString("key_043");
        }


        void Start()
        {
            // Entering from OnStart marks the shop as OnStore, and entering from OnEnd marks it as
            // OnStoreSecond. BackButtonClick relies on this to return to the right screen; any
            // other state is left alone, and then Back does nothing.
            if (PKListener.State == GameState.OnStart)
                PKListener.State = GameState.OnStore;

            else if (PKListener.State == GameState.OnEnd)
                PKListener.State = GameState.OnStoreSecond;




			coinText.text = PrefData.GetCoins().ToString();
			// Shows how many ads have been watched against the cap, for example "3/15".
			Times.text = PrefData.ADTimes+"/"+watchAdTimes;
            shopTitle.text = ZHLocalization.GetString("key_014");
			PrefData.CoinChange += CoinChange;

            isSkinShop = true;

            ERROREXIT_Time = System.DateTime.Now.Ticks;
        }

        void OnDestroy()
		{
			PrefData.CoinChange -= CoinChange;
		}
        
        void CoinChange ()
        {
			coinText.text = PrefData.GetCoins().ToString();
		}

		public void BackButtonClick()
        {
            if (PKListener.State == GameState.OnStore)
                UISceneManager.Instance.ShowStartView();

            else if (PKListener.State == GameState.OnStoreSecond)
            {
                PKListener.State = GameState.OnEnd;
                UISceneManager.Instance.HideScene(true);
            }
        }

        public void ShopImageAni()
        {
            // Kills any running tween on the label without completing it and resets the scale, so
            // repeated calls don't stack punches. The punch adds up to 0.3 to the scale, with 10
            // vibrations over 1.4 seconds.
            coinText.transform.DOKill(false);
            coinText.transform.localScale = Vector3.one;
            coinText.transform.DOPunchScale(Vector3.one * 0.3f, 1.4f, 10).OnComplete(() =>
            {
                coinText.transform.localScale = Vector3.one;
            });
        }

        //通过广告获取金币
        public void WatchAds()
        {
            // Once the cap is reached the request returns at once, before any analytics event or
            // ad call.
            if (PrefData.ADTimes >= watchAdTimes)
                return;
            
            TJSDKBase.Instance.AnalyzeEvent("SDJM_SPJL_DJ");
            TJSDKBase.Instance.AnalyzeEvent("Getcoins");
            // An interstitial serves as the reward ad. Only a true callback grants coins; a false
            // callback, or no ad being ready, shows the no-ad notice.
            if(TJSDKBase.Instance.IsInsertReady())
            {
                TJSDKBase.Instance.ShowInsert((bool b) =>
                {
                    if(b)
                    {
                        WatchAdSuc();
                    }
                    else
                    {
                        noAdGo.SetActive(true);
                    }
                });
            }
            else
            {
                noAdGo.SetActive(true);
            }
            
        }

        public void WatchAdSuc()
        {
            // The count is raised, saved under "ADTimes", and then 10 coins are added. For
            // example, 14/15 becomes 15/15, and later WatchAds calls return early.
            PrefData.ADTimes += 1;
            Times.text = PrefData.ADTimes + "/" + watchAdTimes;
            PlayerPrefs.SetInt("ADTimes", PrefData.ADTimes);
            PrefData.AddCoins(10);
            Umeng.GA.Bonus("金币激励", 1, 1, Umeng.GA.BonusSource.Source5);
            coinText.text = PrefData.GetCoins().ToString();
            UISceneManager.Instance.PromitMsg("获取金币成功");
        }

        public void BuyCoin(int coinCount)
        {
            // Only 300, 800 and 2000 are recognized, and any other count does nothing. Each pack
            // sends its price to the payment call, and on success BoughtCoinCallback receives that
            // price, not the coin count.
            if (coinCount == 800)
            {
                TJSDKBase.Instance.AnalyzeEvent("6_yuan");
                string info = "6元800金币";
                TJSDKBase.Instance.PayAndroid("6".ToString(), "800金币", info, (bool b) =>
                {
                    if (b)
                    {
                        BoughtCoinCallback(6, true);
                    }
                    else
                    {

                    }
                });
            }
            else if (coinCount == 2000)
            {

                TJSDKBase.Instance.AnalyzeEvent("12_yuan");
                string info = "12RMB2000金币";
                TJSDKBase.Instance.PayAndroid("12", "2000金币", info, (bool b) =>
                {
                    if (b)
                    {
                        BoughtCoinCallback(12, true);
                    }
                    else
                    {

                    }
                });
            }
            else if (coinCount == 300)
            {

                TJSDKBase.Instance.AnalyzeEvent("3_yuan");
                string info = "3RMB300金币";
                TJSDKBase.Instance.PayAndroid("3", "300金币", info, (bool b) =>
                {
                    if (b)
                    {
                        BoughtCoinCallback(3, true);
                    }
                    else
                    {

                    }
                });
            }
        }

        /// <summary>
        /// Maps the price back to its coin pack: 6 gives 800, 12 gives 2000 and 3 gives 300. A
        /// successful call with any other price grants no coins but still shows the
        /// purchase-success message.
        /// </summary>
        public void BoughtCoinCallback(float coinNum, bool suc)
        {
            Debug.Log("Coin --->" + coinNum + "suc");
            if (suc)
            {
                if (coinNum == 6)
                {

                    Umeng.GA.Bonus("普通模式", 1, 1, Umeng.GA.BonusSource.Source3);

                    TJSDKBase.Instance.AnalyzeEvent("payment_6");

                    PrefData.AddCoins(800);
                    coinText.text = PrefData.GetCoins().ToString();
                }
                else if (coinNum == 12)
                {

                    Umeng.GA.Bonus("普通模式", 1, 1, Umeng.GA.BonusSource.Source4);

                    TJSDKBase.Instance.AnalyzeEvent("payment_12");

                    PrefData.AddCoins(2000);
                    coinText.text = PrefData.GetCoins().ToString();
                }
                else if (coinNum == 3)
                {

                    Umeng.GA.Bonus("普通模式", 1, 1, Umeng.GA.BonusSource.Source2);

                    TJSDKBase.Instance.AnalyzeEvent("payment_3");

                    PrefData.AddCoins(300);
                    coinText.text = PrefData.GetCoins().ToString();
                }


                UISceneManager.Instance.PromitMsg("购买金币成功");
            }
        }

        public void UnlockAll()
        {
            TJSDKBase.Instance.AnalyzeEvent("SDJM_QBJS_DJ");
            // On success, every skin listed in the first child ShopItems is marked as bought and
            // the unlock-all button is destroyed. If the shop was entered from the end screen, the
            // end screen's unlock-all button is hidden too.
            UISceneManager.Instance.UnlockAll((bool success) =>
            {
                if (success)
                {
                    Skin[] unlocks = GetComponentInChildren<ShopItems>().skins;
                    for (int i = 0; i < unlocks.Length; i++)
                    {
                        unlocks[i].BeBought();
                    }

                    Destroy(allUnlock);
                    TJSDKBase.Instance.AnalyzeEvent("payment_30");

                    if (PKListener.State == GameState.OnStoreSecond)
                        EndView.Instance.allUnlock.SetActive(false);
                }
            });
        }

        public void SkinButtonClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("skin");
            isSkinShop = true;
        }

        public void ThemeButtonClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("theme");
            isSkinShop = false;
        }

        void CheckImage()
        {
        }
    }
}
