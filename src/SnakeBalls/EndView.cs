/*
 * Drives the end-of-round screen of a Unity game. It first offers a revive, either through a
 * rewarded ad or by payment, behind a countdown, and otherwise falls through to a results panel
 * with the coin total, a skin carousel and rate or share prompts. Awake localizes the texts and
 * wires the popup buttons, and Start lets ShowRevivePanel choose which offer to show. Flags on
 * GameView.Instance (hasRevive, hasPayRevive) and the static oneOrSel record which revive offers
 * were already used. CoutinueClick is the shared exit: it stops the countdown and either reopens
 * the challenge view or calls ShowEndView. A successful revive destroys this object and hands play
 * back to UISceneManager and ContinueManager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BelviNia;
using BelviNia.EvviTec;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GameFramework.SimpleGame;
namespace SnakeBalls
{
    public class EndView : MonoBehaviour
    {
        public      Transform removeAds;
        public      Transform rank;
        public      Transform rate;
        public      Transform shop;
        public      Text reviveTimesText;
        public      GameObject reviveObj;
        public      GameObject reviveBtnObj;
        public      GameObject continueObj;
        public      Button reviveBtn;
        public      Button continueBtn;
        public Image    shadow;
        public Text     continueText;
        public      Transform feihuaPanel;
        public      Transform endResult;
        public      GameObject endPanel;
        public      GameObject shareBtn;
        public Text     coinText;

        public Text     coinAddAnim;
        public      Text coinAddHint;
        public  GameObject coinTextGo;

        public      GameObject skinsGo;
        public  GameObject adWatchGo;
        Vector3     endResultPos;
        Vector3     continueTextPos;
        private      Vector3 targetPosition;
        private      Vector3 startPosition;
        public      ScrollRect scroll;
        public GameObject allUnlock;
        public GameObject finshGameGo;
        /// <summary>
        /// Assigned in Awake so other scripts can reach the live end view without a scene lookup.
        /// </summary>
        public static EndView Instance;
        public Text     endUnlockAll, endUnlockAllPrice;
        public Text     endRestart;
        public Text     endBack;
        public Text     endRevive;
        public Text     endContinue,reviceText;
        /// <summary>
        /// Static, so the count carries across EndView instances; ShowEndView adds one each time it
        /// runs.
        /// </summary>
        public static int    DiedCount;
        public GameObject rateGo;
        public Button rateBtn,rateCloseBtn;
        public GameObject sharePanelGo;
        public Button sharePanelBtn,shareCloseBtn;
        public GameObject promiObj;
        public Button closeBtn;
        private void Awake()
        {

            Instance = this;
            Localization();
            shareBtn.SetActive(true);
            // Players who bought ad removal never see the watch-ad button, whichever panel is
            // shown later.
            if (PrefData.IsNoAD())
            {
                adWatchGo.SetActive(false);
            }
            rank.gameObject.SetActive(false);
            removeAds.gameObject.SetActive(false);
            rate.gameObject.SetActive(false);
            // Only x is reset to 0; the designer's y is kept and z is forced to 0.
            shop.transform.localPosition = new Vector3(0, shop.transform.localPosition.y, 0);

            closeBtn.onClick.AddListener(() => {
                promiObj.SetActive(false);
            });

            rateBtn.onClick.AddListener(() =>
            {
                // After rating, "isgame" is stored as "false". WaitRateStart is called only while
                // the int "RateState" is 0, and an unset key also reads as 0.
                TJSDKBase.Instance.RateGame(BelviNia.Rate.RateApp.Channel.taptap);
                rateGo.SetActive(false);
                PlayerPrefs.SetString("isgame", "false");
                if(PlayerPrefs.GetInt("RateState")==0){
                GameAddSet.instance.WaitRateStart();
                }
            });
            rateCloseBtn.onClick.AddListener(() =>
            {
                rateGo.SetActive(false);
            });

            sharePanelBtn.onClick.AddListener(() =>
            {
                Share();
                sharePanelGo.SetActive(false);
            });
            shareCloseBtn.onClick.AddListener(() =>
            {
                sharePanelGo.SetActive(false);
            });
        }

        private void Localization()
        {
            endUnlockAll.text       = ZHLocalization.GetString("key_009");
            // Only the label comes from the localization table; the price text is appended as a
            // fixed literal.
            endUnlockAllPrice.text  = ZHLocalization.GetString("key_015") + "￥30";
            endRestart.text         = ZHLocalization.GetString("key_011");
            endBack.text            = ZHLocalization.GetString("key_012");
            endRevive.text          = ZHLocalization.GetString("key_007")+"\n"+ZHLocalization.GetString("key_008");
            endContinue.text        = ZHLocalization.GetString("key_021");
        }

        void Start ()
        {
            // Without ads the remove-ads button is hidden, and rank and rate are moved to x = -150
            // and x = 0 to close the gap.
            if (PrefData.IsNoAD())
            {
                removeAds.gameObject.SetActive(false);
                rank.localPosition = new Vector3(-150, rank.localPosition.y, rank.localPosition.z);
                rate.localPosition = new Vector3(0, rate.localPosition.y, rate.localPosition.z);
            }
            // Decides between the revive offers and the results before this view starts listening
            // to coin changes.
            ShowRevivePanel();

            // PrefData.CoinChange is static, so this subscription must be paired with the one
            // removed in OnDestroy. Otherwise later coin changes would call into a destroyed view.
            PrefData.CoinChange += CoinChange;
        }
        private void OnDestroy()
        {
            PrefData.CoinChange -= CoinChange;
        }

        void CoinChange()
        {
            coinText.text = PrefData.GetCoins().ToString();
        }

        /// <summary>
        /// The ad revive is offered while hasRevive is false and ads are not removed. Failing that,
        /// the paid revive is offered while hasPayRevive is false, and otherwise the results appear
        /// at once. For example, a player with ads removed gets the paid offer on the first death
        /// and the results on the next.
        /// </summary>
        void ShowRevivePanel()
        {
            if (!GameView.Instance.hasRevive && !PrefData.IsNoAD())
            {
                reviveObj.gameObject.SetActive(true);
                continueObj.gameObject.SetActive(true);
                skinsGo.gameObject.SetActive(false);
                endResult.gameObject.SetActive(false);
                endPanel.gameObject.SetActive(false);
                gameObject.GetComponent<CanvasGroup>().alpha = 0;
                DOTween.To(() => { return gameObject.GetComponent<CanvasGroup>().alpha; }, x => { gameObject.GetComponent<CanvasGroup>().alpha = x; }, 1, .5f).SetEase(Ease.Linear);
                shadow.color = new Color(shadow.color.r, shadow.color.g, shadow.color.b, 0);
                continueText.color = Color.white;
                continueText.DOFade(.2f, .8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                // The flag is set as soon as the offer is shown, so the ad offer is not repeated
                // even if the countdown simply runs out.
                GameView.Instance.hasRevive = true;
                // Clearing this sends the revive button down the ad path in ReviveClick.
                oneOrSel = false;
                // Started by name so that StopCoroutine("ShowCounter") in CoutinueClick can stop
                // it.
                StartCoroutine("ShowCounter");
            }
            else
            {
                if (!GameView.Instance.hasPayRevive)
                {
                    ShowPayRevive();
                }
                else
                {
                    CoutinueClick();
                }
            }
        }

        /// <summary>
        /// Same layout and fade as the ad offer, plus the finshGameGo button and a payment label on
        /// reviceText. hasPayRevive is set so this offer also appears only once.
        /// </summary>
        void ShowPayRevive()
        {
            reviveObj.gameObject.SetActive(true);
            continueObj.gameObject.SetActive(true);
            finshGameGo.SetActive(true);
            skinsGo.gameObject.SetActive(false);
            endResult.gameObject.SetActive(false);
            endPanel.gameObject.SetActive(false);
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
            DOTween.To(() => { return gameObject.GetComponent<CanvasGroup>().alpha; }, x => { gameObject.GetComponent<CanvasGroup>().alpha = x; }, 1, .5f).SetEase(Ease.Linear);
            shadow.color = new Color(shadow.color.r, shadow.color.g, shadow.color.b, 0);
            reviceText.text = "一元购买\n复活";
            continueText.color = Color.white;
            continueText.DOFade(.2f, .8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            StartCoroutine("ShowCounter");
            GameView.Instance.hasPayRevive = true;
        }

        /// <summary>
        /// Restores normal time in case a pause is still in effect, then leaves through the usual
        /// continue path.
        /// </summary>
        public void FinshGameBtn() {
            Time.timeScale = 1;
            CoutinueClick();
        }
        void PayReviveClick()
        {
            // Pausing also freezes the scaled WaitForSeconds in ShowCounter and the default-timed
            // tweens, so the countdown cannot expire while the payment dialog is open.
            Time.timeScale = 0;
            if (ChallengeManager.CustomChallengeModel)
            {
                TJSDKBase.Instance.AnalyzeEvent("1Resurrection");
            }
            else
            {
                TJSDKBase.Instance.AnalyzeEvent("Resurrection1");
            }
            // A stored pay-revive credit is spent first; SetPayRevive("no") at the end consumes it
            // so it cannot be reused.
            if (PrefData.GetPayRevive())
            {
                Time.timeScale = 1;
                // Destroy only takes effect at the end of the frame, so the calls that follow
                // still run on this object.
                Destroy(gameObject);
                PKListener.State = GameState.Playing;
                UISceneManager.Instance.ClearAllBlock();
                GameFramework.SimpleGame.ContinueManager.Instance.OnRewardedAdEnd(true);
                UISceneManager.Instance.BackScene();
                PrefData.SetPayRevive("no");
            }
            else
            {
                string info = "一元购买复活";
                // On success the game resumes exactly as with the stored credit. On failure or
                // cancel the game resumes and moves on to the results.
                TJSDKBase.Instance.PayAndroid("1", "购买复活", info, (b) =>
                {
                    if (b)
                    {
                        TJSDKBase.Instance.AnalyzeEvent("payment_1");
                        Time.timeScale = 1;

                        Destroy(gameObject);
                        PKListener.State = GameState.Playing;
                        UISceneManager.Instance.ClearAllBlock();
                        GameFramework.SimpleGame.ContinueManager.Instance.OnRewardedAdEnd(true);
                        UISceneManager.Instance.BackScene();
                    }
                    else
                    {
                        Time.timeScale = 1;
                        CoutinueClick();
                    }
                });
            }
        }
        /// <summary>
        /// Shows the results panel. The game time is saved and the previous scene is hidden only
        /// after the 0.5 s fade-in finishes, and the time is saved only outside challenge mode and
        /// only when a GameView exists.
        /// </summary>
        public void ShowEndView()
        {
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
            DOTween.To(() => { return gameObject.GetComponent<CanvasGroup>().alpha; }, x => { gameObject.GetComponent<CanvasGroup>().alpha = x; },
            1, .5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (!ChallengeManager.CustomChallengeModel && GameView.Instance != null)
                {
                    GameView.Instance.SetGameTime();
                }
                UISceneManager.Instance.HidePreScene();
            });

            Umeng.GA.FinishLevel("level" + "0");

            reviveObj.gameObject.SetActive(false);
            continueObj.gameObject.SetActive(false);
            skinsGo.gameObject.SetActive(true);
            endResult.gameObject.SetActive(true);
            endPanel.gameObject.SetActive(true);
            shadow.color = new Color(shadow.color.r, shadow.color.g, shadow.color.b, 50);
            endPanel.SetActive(true);
            shareBtn.GetComponent<RectTransform>().localScale = Vector3.one;
            // The share button pulses between scale 1 and 0.9, taking 0.5 s each way and looping
            // forever after a 0.2 s delay.
            shareBtn.transform.DOScale(.9f, .5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(.2f);
            scroll.gameObject.SetActive(true);
            coinTextGo.SetActive(true);
            coinText.gameObject.SetActive(true);
            coinText.text = PrefData.GetCoins().ToString();
            // Where the ad location state is Open, a player who passes PrefData.IsGame gets the
            // rate prompt. Otherwise, the share prompt appears only while the stored "shareSate"
            // string is "false" (an unset key reads as "false").
            if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open)
            {
                if (PrefData.IsGame())
                {
                    rateGo.SetActive(true);
                }
                else
                {
                    if (PlayerPrefs.GetString("shareSate", "false") == "false") {
                        sharePanelGo.SetActive(true);
                    }
                }

            }
            // The watch-ad button stays hidden once PrefData.ADTimes reaches 15.
            if (PrefData.ADTimes >= 15)
            {
                adWatchGo.SetActive(false);
            }
            if (PrefData.IsUnlockAllSkin())
            {
                allUnlock.SetActive(false);
            }
            DiedCount++;
            // The interstitial is shown and the banner closed only when the ad state is Open and
            // ads are not removed.
            if (TJSDKBase.Instance.GetAdLocState() == BelviNia.EvviTec.Ads.AdLocation.AdLocState.Open && !PrefData.IsNoAD())
            {
                TJSDKBase.Instance.ShowInsert(null, null);
                TJSDKBase.Instance.CloseBanner();
            }
        }

        /// <summary>
        /// Disables both buttons first so clicks during the exit are ignored. It then slides
        /// endResult 150 units up and continueText 50 units down over 0.3 s while fading out. The
        /// continueText tweens are killed at the end, which stops the endless alpha loop.
        /// </summary>
        void HideEndView()
        {
            reviveBtn.enabled = false;
            continueBtn.enabled = false;
            endResult.transform.DOLocalMove(endResultPos + Vector3.up * 150, .3f, false).SetEase(Ease.Linear);
            continueText.transform.DOLocalMove(continueTextPos + Vector3.down * 50, .3f, false).SetEase(Ease.Linear);
            DOTween.To(() => { return gameObject.GetComponent<CanvasGroup>().alpha; },
                       x => { gameObject.GetComponent<CanvasGroup>().alpha = x; }, 0, .3f).SetEase(Ease.Linear).OnComplete(() => { continueText.DOKill(); });
        }

        /// <summary>
        /// 解锁所有皮肤
        /// </summary>
        public void UnlockAll()
        {
            TJSDKBase.Instance.AnalyzeEvent("unlock_all");
            // On a failed or cancelled purchase nothing changes and the unlock-all button stays
            // visible.
            UISceneManager.Instance.UnlockAll(success =>
            {
                if (success)
                {
                    for (int i = 0; i < ShowedList._instance.skins.Length; i++)
                    {
                        ShowedList._instance.skins[i].BeBought();
                    }
                    TJSDKBase.Instance.AnalyzeEvent("payment_30");
                    allUnlock.SetActive(false);

                }
            });
        }

        /// <summary>
        /// Works only in the OnEnd state. It finds the last index holding the given skin and
        /// scrolls to index / (count - 1); with 5 skins, index 2 gives 2/4 = 0.5. A skin that is
        /// not in the list leaves index at -1, and that value is stored as selectedTempSkin.
        /// </summary>
        public void OnItemSelect(Skin skin)
        {
            int index = -1;
            if (PKListener.State == GameState.OnEnd)
            {
                for (int i = 0; i < ShowedList._instance.skins.Length; i++)
                {
                    if (ShowedList._instance.skins[i] == skin)
                    {
                        index = i;
                    }
                }
                var targetOffest = (float)index / (ShowedList._instance.skins.Length - 1);
                DOTween.To(() => { return scroll.horizontalNormalizedPosition; },
                x => { scroll.horizontalNormalizedPosition = x; }, targetOffest, .5f);
                ShowedList._instance.selectedTempSkin = index;

            }
        }
        public static bool oneOrSel;
        /// <summary>
        /// Timeline in scaled time: 3, 2 and 1 each stay for 1 s. At 0 the view waits 0.5 s,
        /// disables the revive button and fades the revive block out over 0.3 s. After one more
        /// second it calls CoutinueClick, about 4.5 s after the start.
        /// </summary>
        IEnumerator ShowCounter()
        {
            reviveObj.GetComponent<CanvasGroup>().alpha = 1;
            reviveBtnObj.GetComponent<RectTransform>().localScale = Vector3.one;
            // The revive button is reset to scale 1 before the loop starts, so the 1 to 0.9 pulse
            // begins from the same size each time.
            reviveBtnObj.transform.DOScale(.9f, .5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(.2f);
            for (int i = 3; i >= 0; i--)
            {
                reviveTimesText.text = i.ToString();
                if (i == 0)
                {
                    yield return new WaitForSeconds(.5f);
                    reviveBtn.enabled = false;
                    DOTween.To(() => { return reviveObj.GetComponent<CanvasGroup>().alpha; },
                       x => { reviveObj.GetComponent<CanvasGroup>().alpha = x; }, 0, .3f)
                        .SetEase(Ease.Linear).OnComplete(() =>
                        {
                            reviveObj.transform.DOKill();
                            reviveObj.gameObject.SetActive(false);
                        });
                }
                yield return new WaitForSeconds(1f);
            }
            CoutinueClick();
        }

        public void ReviveClick()
        {
            // oneOrSel is static. It is set after a successful ad revive and cleared by
            // CoutinueClick and by a round's ad stage. While it is set, or when ads are removed,
            // the revive button goes to payment instead.
            if (!oneOrSel && !PrefData.IsNoAD())
            {
                Time.timeScale = 0;
                // The callback reports whether the ad revive succeeded. On success this view is
                // destroyed, and the revive itself is left to UISceneManager.
                UISceneManager.Instance.ReviveBtnClick(b =>
                 {
                     if (b)
                     {
                         Time.timeScale = 1;
                         Destroy(gameObject);
                         oneOrSel = true;
                     }
                     else
                     {
                         // A failed or skipped ad resumes time and goes straight to the results.
                         Time.timeScale = 1;
                         CoutinueClick();
                     }
                 });
            }
            else
            {
                PayReviveClick();
            }

        }

        public void CoutinueClick()
        {
            // Stopping the countdown first keeps a running ShowCounter from calling this method a
            // second time later.
            StopCoroutine("ShowCounter");
            oneOrSel = false;
            if (ChallengeManager.CustomChallengeModel)
            {
                UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView, true);
                var t = ChallengePopUpManager.Instance.popUp;
                t.Open(ChallengeManager.curChallengeIndex);
                // The challenge index is zero-based, so index 0 is reported as "level1".
                Umeng.GA.FailLevel("level" + (ChallengeManager.curChallengeIndex+1));
            }
            else
            {
                ShowEndView();
                // Outside challenge mode the first skin is selected and shaken so the carousel
                // starts on it.
                ShowedList._instance.skins[0].DoubleClick();
                ShowedList._instance.skins[0].DoShake();
            }
            TJSDKBase.Instance.AnalyzeEvent("button_revive");
        }

        public void WatchAd()
        {
            TJSDKBase.Instance.AnalyzeEvent("JSJM_SPJL_DJ");
            TJSDKBase.Instance.AnalyzeEvent("advertisement");
            // The success callback does nothing here; only the two analytics events are logged by
            // this view.
            UISceneManager.Instance.WatchAds(success =>
            {
                if (success)
                {
                }
            });
        }

        public void Share()
        {
            TJSDKBase.Instance.AnalyzeEvent("PTMS_FXAN_DJ");
            UISceneManager.Instance.Share();
        }

        public void Restart()
        {

            // The restart request is issued before the analytics events are sent.
            UISceneManager.Instance.Restart();
            TJSDKBase.Instance.AnalyzeEvent("JSJM_CXYX_DJ");
            TJSDKBase.Instance.AnalyzeEvent("Restart");
        }

        public void Back()
        {
            UISceneManager.Instance.BackToHome();
            TJSDKBase.Instance.AnalyzeEvent("JSJM_FH_DJ");
            TJSDKBase.Instance.AnalyzeEvent("Return");
            // The banner is closed on the way home as well as in ShowEndView.
            TJSDKBase.Instance.CloseBanner();
        }

        public void Rank()
        {
            UISceneManager.Instance.ShowRank();
        }
        public void NoAds()
        {
            // Charges "2" through PayAndroid. On success the ad removal is stored, the banner
            // closed, SetAwakeTime(999) applied and RemoveAd called. "button_ads" is logged
            // whether or not the payment succeeds.
            TJSDKBase.Instance.PayAndroid("2", "去除广告", "2元去除广告", (b =>
            {
                if (b)
                {
                    PrefData.RemoveAD();
                    TJSDKBase.Instance.CloseBanner();
                    TJSDKBase.Instance.SetAwakeTime(999);
                    TJSDKBase.Instance.RemoveAd();
                    TJSDKBase.Instance.AnalyzeEvent("NO_ADS");
                }
                else
                {

                }
                TJSDKBase.Instance.AnalyzeEvent("button_ads");
            }));
        }

        public void HideRemoveAds()
        {
            // Animated form of the layout Start applies instantly: after 0.3 s the remove-ads
            // button shrinks to nothing while rank slides to x = -150, rate to 0 and shop to 150
            // over 0.4 s.
            removeAds.DOScale(0, 0.4f).SetDelay(.3f);
            rank.DOLocalMoveX(-150, 0.4f, false).SetEase(Ease.InBack).SetDelay(.3f);
            rate.DOLocalMoveX(0, 0.4f, false).SetEase(Ease.InBack).SetDelay(.3f);
            shop.DOLocalMoveX(150, 0.4f, false).SetEase(Ease.InBack).SetDelay(.3f);
        }

        public void Rate()
        {
            UISceneManager.Instance.Evaluate();
        }

        public void Shop()
        {
            TJSDKBase.Instance.AnalyzeEvent("button_shop");
            TJSDKBase.Instance.AnalyzeEvent("Shop");
            // The analytics events are sent before the shop scene opens.
            UISceneManager.Instance.ShowScene(UISceneManager.SceneName.ShopView, true);
        }

    }
}
