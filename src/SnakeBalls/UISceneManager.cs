/*
 * Runs the game's UI: it loads page prefabs by name from Resources, fades them in under a shared
 * parent, and tracks a current page plus at most one previous page to go back to. OnAwake finds
 * the parent and shows the first page, OnStart starts a replay if one was requested, and reloading
 * the active scene resets everything. The class also handles the revive and reward ad flows, skin
 * purchases and unlocks, coin updates, sharing, and the delayed mini or interstitial ad. Static
 * fields such as tjmini, firstt and isLogin keep their values across scene reloads, while instance
 * state is rebuilt on each load.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameFramework.SimpleGame;
using GameFramework;
using System;
using UnityEngine.SceneManagement;
using BelviNia.EvviTec.Ads;

namespace SnakeBalls
{
    public class UISceneManager : GameBehaviour
    {
        /// <summary>
        /// Each name must match a prefab under Resources/Scenes, because pages are loaded by the
        /// enum's ToString; for example, EndView loads "Scenes/EndView".
        /// </summary>
        public enum SceneName
        {
            StartView,
            GameView,
            GameView2,
            EndView,
            EndView2,
            ShopView,
            PromitView,
            ChanllengeView,
            ChanllengeStartView
        }

        public static UISceneManager Instance;

        public Skin SelectedItem { get; set; }

        /// <summary>
        /// Holds the skin passed to ConfirmBought until Bought charges for it.
        /// </summary>
        private Skin PreBoughtSkin;

        public static int reviveIndex = -1;

        public static int DiedCount;
        public static int tjmini;
        public static int watchADCount;

        static float screenScale = -1;

        /// <summary>
        /// Worked once on first read, using -1 as the not-yet-computed marker, and then cached for
        /// the process. A 1080 by 1920 screen gives 1920 / 1080 / 1.777… = 1.0, and 1080 by 2340
        /// gives about 1.22, so values above 1 mean a screen taller than 16:9.
        /// </summary>
        public static float ScreenScale
        {
            get
            {
                if (screenScale == -1)
                {
                    screenScale = (float)Screen.height / Screen.width / (16f / 9f);
                }
                return screenScale;
            }
        }

        /// <summary>
        /// 是否在游戏中
        /// </summary>
        private bool isGameState;
        /// <summary>
        /// 是否是第一次登录
        /// </summary>
        static bool isLogin = true;

        public GameObject heath;

        public static int firstt;

        /// <summary>
        /// The page history is one level deep: curSceneObj is the page on top, and preSceneObj is
        /// the single page that HideScene or BackScene can return to.
        /// </summary>
        public GameObject curSceneObj;
        public GameObject preSceneObj;
        public GameObject sceneMask;
        private Transform sceneParent;

        public GameObject GetCurSceneObj()
        {
            return curSceneObj;
        }

        public SceneName GetCurSceneName()
        {
            return curSceneName;
        }

        /// <summary>
        /// Reset to false in OnAwake and set to true by the best-score event, so it tells whether a
        /// new best score was set since this scene loaded.
        /// </summary>
        public bool isChange;

        /// <summary>
        /// Stacks a page over the current one without destroying it, so HideScene or BackScene can
        /// return to the old page. Calling it twice in a row overwrites preSceneObj, so only the
        /// last page is kept for going back. When showAni is true, the prefab needs a CanvasGroup.
        /// </summary>
        public void ShowScene(SceneName sceneName, bool showAni = true)
        {
            curSceneName = sceneName;
            Debug.Log("ShowScene:" + sceneName);
            preSceneObj = curSceneObj;

            curSceneObj = Instantiate(Resources.Load<GameObject>("Scenes/" + sceneName.ToString()), sceneParent);

            if (showAni)
            {
                curSceneObj.GetComponent<CanvasGroup>().alpha = 0;
                // SetUpdate(true) runs the fade on unscaled time, so the page still fades in while
                // Time.timeScale is 0 during a pause. sceneMask is shown only while the fade runs.
                DOTween.To(() => { return curSceneObj.GetComponent<CanvasGroup>().alpha; }, x => { curSceneObj.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 0.3f).SetEase(Ease.InSine).SetUpdate(true).OnStart(() =>
                {
                    sceneMask.SetActive(true);
                }).OnComplete(() => { sceneMask.SetActive(false); });
            }
            CloseBannerManager.Instance.SetAsLastSibling();
        }

        /// <summary>
        /// Removes the top page and makes the stacked page current again. If there is no stacked
        /// page, curSceneObj is left pointing at the destroyed object. With showAni, both the
        /// destroy and the swap wait until the 0.3 s fade-out ends.
        /// </summary>
        public void HideScene(bool showAni = false)
        {
            if (showAni)
            {
                DOTween.To(() => { return curSceneObj.GetComponent<CanvasGroup>().alpha; }, x => { curSceneObj.GetComponent<CanvasGroup>().alpha = x; }, 0.0f, 0.3f).SetEase(Ease.InSine).SetUpdate(true).OnStart(() =>
                {
                    sceneMask.SetActive(true);
                }).OnComplete(() => { sceneMask.SetActive(false); Destroy(curSceneObj); if (preSceneObj != null) { curSceneObj = preSceneObj; preSceneObj = null; } });
            }
            else
            {
                Destroy(curSceneObj);
                if (preSceneObj != null)
                {
                    curSceneObj = preSceneObj;
                    preSceneObj = null;
                }
            }
        }
        /// <summary>
        /// 隐藏上一个UI
        /// </summary>
        public void HidePreScene()
        {
            if (preSceneObj != null)
            {
                Destroy(preSceneObj);
                preSceneObj = null;
            }
        }
        /// <summary>
        /// 返回上一个UI
        /// </summary>
        public void BackScene()
        {
            // Does nothing when no page is stacked, so the only page on screen is never removed.
            if (preSceneObj != null)
            {
                Destroy(curSceneObj);
                curSceneObj = preSceneObj;
                preSceneObj = null;
            }
        }


        /// <summary>
        /// Replaces the current page instead of stacking over it: the old page is destroyed right
        /// away, or after the fade when showAni is true. This fade has no SetUpdate(true), so it
        /// runs on scaled time.
        /// </summary>
        public void SwitchScene(SceneName sceneName, bool showAni = true)
        {
            curSceneName = sceneName;
            Debug.Log("SwitchScene:" + sceneName);
             
            preSceneObj = curSceneObj;
            curSceneObj = Instantiate(Resources.Load<GameObject>("Scenes/" + sceneName.ToString()), sceneParent);

            if (showAni)
            {
                curSceneObj.GetComponent<CanvasGroup>().alpha = 0;
                DOTween.To(() => { return curSceneObj.GetComponent<CanvasGroup>().alpha; }, x => { curSceneObj.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 0.3f).SetEase(Ease.InSine).OnStart(() =>
                {
                    sceneMask.SetActive(true);
                }).OnComplete(() =>
                {
                    sceneMask.SetActive(false);
                    if (preSceneObj != null)
                    {
                        Destroy(preSceneObj);
                        preSceneObj = null;
                    }
                });
            }
            else if (preSceneObj != null)
            {
                Destroy(preSceneObj);
                preSceneObj = null;
            }
            if (CloseBannerManager.Instance != null)
            {
                CloseBannerManager.Instance.SetAsLastSibling();
            }
        }

        protected override void OnLoadGame()
        {
            // firstLevelLoad comes from GameBehaviour; the start page is shown from here only when
            // it is false.
            if (!firstLevelLoad)
            {
                ShowScene(SceneName.StartView); //show startView
            }
        }

        protected override void OnGameOver()
        {           
            PKListener.State = GameState.OnEnd;
            SelectedItem = null;
            // EndView is stacked over the game page, so a successful revive can go back to the
            // game page through BackScene.
            ShowEndView();
        }

        protected override void OnAwake()
        {
            
            Application.targetFrameRate = 60;

            TJSDKBase.Instance.Setup();
            // A destroyed Unity object compares equal to null, so after a scene reload the new
            // manager takes over Instance from the old one.
            if (Instance == null)
            {
                Instance = this;

            }
            // Must run before the first SwitchScene, because every page is instantiated under this
            // transform. The path Canvas/SceneParent must exist in the scene.
            sceneParent = GameObject.Find("Canvas/SceneParent").transform;
            if (!ChallengeManager.CustomChallengeModel)
            {
                SwitchScene(SceneName.StartView); //show startView
            }
            else
            {
                SwitchScene(SceneName.ChanllengeStartView);
            }

            isChange = false;
            // OnAwakeEnd removes this handler, so a scene reload leaves one subscription.
            ScoreManager.onBestScoreChange += OnBestScoreChange;
            isGameState = false;

            Destroy(heath);
            
        }
        /// <summary>
        /// Called through ScoreManager.onBestScoreChange while this instance is subscribed.
        /// </summary>
        void OnBestScoreChange()
        {
            isChange = true;
        }
        protected override void OnAwakeEnd()
        {
            ScoreManager.onBestScoreChange -= OnBestScoreChange;
        }
        System.Collections.IEnumerator ShowHeath()
        {
            yield return new WaitForSeconds(2f);
            firstt = 1;
            Destroy(heath);

        }
        public void ShowStartView()
        {
            SwitchScene(SceneName.StartView);
           
        }
        protected override void OnStart()
        {
            if (firstLevelLoad)
            {
                Game.Instance.CallFirstLoadGame();
            }

            // Restart sets IsReplay before it reloads the scene. The new instance clears the flag
            // here and goes straight into play, skipping the start page.
            if (GameTool.IsReplay)
            {
                GameTool.IsReplay = false;
                CallStartSnake();

            }
            // On the very first run this only records the flag. On later runs, isLogin is cleared
            // after the 1f delay passed to Timer.DelayToDo, and because isLogin is static it stays
            // false across reloads.
            if (PlayerPrefs.GetInt("isFirstShowBanner", 0) == 0)
            {
                PlayerPrefs.SetInt("isFirstShowBanner", 1);
            }
            else
            {
                Timer.DelayToDo(() =>
                {
                    if (isLogin)
                    {
                        isLogin = false;
                    }
                }, 1f);
            }
           
        }
        /// <summary>
        /// Records the start time in ticks, sets the state to Playing, calls Game.GameStart, and
        /// then swaps to the game page without a fade. CallStartBall does the same for GameView2
        /// but does not call GameStart.
        /// </summary>
        public void CallStartSnake()
        {
            TJSDKBase.Instance.AnalyzeEvent("play", null);
            startTime = DateTime.Now.Ticks;
            PKListener.State = GameState.Playing;
            Game.Instance.GameStart();
            SwitchScene(SceneName.GameView, false);        
        }
        public void CallStartBall()
        {
            TJSDKBase.Instance.AnalyzeEvent("play", null);
            startTime = DateTime.Now.Ticks;
            PKListener.State = GameState.Playing;
            SwitchScene(SceneName.GameView2, false);
        }

        public void ShowEndView()
        {
            ShowScene(SceneName.EndView);
            PKListener.State = GameState.OnEnd;
        }

        private long startTime;
        private SceneName curSceneName;

        /// <summary>
        /// Pauses the game and then takes one of three paths: offline, ad ready, or no ad. On each
        /// path ReviveCallback runs before act, so act sees the state and page after the revive
        /// succeeded or failed.
        /// </summary>
        public void ReviveBtnClick(Action<bool> act)

           
        {
            TJSDKBase.Instance.AnalyzeEvent("JSJM_FH", null);
            TJSDKBase.Instance.AnalyzeEvent("Resurrection", null);
            Debug.Log("show ad");
            Game.Instance.PauseGame();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ReviveCallback(false);
                act(false);
            }
            else if (TJSDKBase.Instance.IsInsertReady())
            {
                TJSDKBase.Instance.ShowInsert((b) =>
                {
                    if (b)
                    {
                        ReviveCallback(true);
                        act(true);
                    }
                    else
                    {
                        ReviveCallback(false);
                        act(false);
                    }
                }, null);
            }
            else
            {
                ReviveCallback(false);
                act(false);
            }
        }

        public void ReviveCallback(bool success)
        {
            TJSDKBase.Instance.AnalyzeEvent("button_revive", null);
            // On success the blocks are cleared, ContinueManager is told the ad ended, and
            // BackScene removes the stacked end page to reveal the game page. On failure the no-ad
            // notice is shown on whichever of the challenge or end page exists, and the state
            // stays OnEnd.
            if (success)
            {
                PKListener.State = GameState.Playing;
                ClearAllBlock();

                ContinueManager.Instance.OnRewardedAdEnd(true);
                BackScene();
                Game.Instance.PauseGame();
                TJSDKBase.Instance.AnalyzeEvent("ad_Resurrection", null);
            }
            else
            {
                if (ChanllengeView.instance != null)
                {
                    ChanllengeView.instance.noAdGo.SetActive(true);
                }

                if (EndView.Instance != null)
                {
                    EndView.Instance.promiObj.SetActive(true);
                }
                PKListener.State = GameState.OnEnd;
                Game.Instance.PauseGame();
            }
        }

        public void CallContinue()
        {
            Game.Instance.Restart();
        }


        /// <summary>
        /// act is called only when payment succeeds; on failure it is never invoked.
        /// </summary>
        public void UnlockAll(Action<bool> act)
        {
            string money = "30元解锁全部皮肤";
            TJSDKBase.Instance.PayAndroid("30", "全部解锁",money, (bool b) =>
            {
                if (b)
                {
                    UnLockAllCallback(30, b);
                    act(true);
                }

            });
        }

        void UnLockAllCallback(int coinNum, bool suc)
        {
            Debug.Log("skill all --->" + coinNum + "suc");
            // Goes ahead only for the 30 amount that UnlockAll passes; any other coinNum does
            // nothing.
            if (suc && coinNum == 30)
            {
                TJSDKBase.Instance.AnalyzeEvent("PF_ALL", null);
                PrefData.UnlockAllSkin();
                // The open shop's cards (a ShopItems below this object) are marked bought too; from
                // the end page no shop is open.
                ShopItems shopItems = GetComponentInChildren<ShopItems>();
                Skin[] skins = shopItems != null ? shopItems.skins : new Skin[0];

                for (int i = 0; i < skins.Length; i++)
                {
                    skins[i].BeBought();
                }
            }
        }

        public void OnBuyCoinView()
        {

        }

        public void OnNuyCoinCloseClick()
        {
        }

        public void PromitDifeCoin()
        {
        }

        public void PromitDificCoin2()
        {
        }

        public void UpdateSkins()
        {
        }

        /// <summary>
        /// Stores the price of the first locked skin in Infos order, not the lowest price. With
        /// entries unlocked, locked at 200, locked at 100, it stores 200. If no skin is locked,
        /// nothing is stored.
        /// </summary>
        public void CoinPriceMin()
        {
            for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
            {
                if (SkinConfig.Instance.Infos[i].isLocked)
                {
                    PrefData.SetPriceMin(SkinConfig.Instance.Infos[i].skinPrice);
                    break;
                }
            }
        }

        /// <summary>
        /// Time.timeScale is global and survives a scene load, so it is reset before reloading.
        /// IsReplay is not set, so the reloaded scene stays on the start page.
        /// </summary>
        public void BackToHome()
        {
            TJSDKBase.Instance.CloseBanner();
            Game.Instance.IsPause = false;
            PKListener.State = GameState.OnStart;
            Time.timeScale = 1.0f;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Reloads the scene with IsReplay set, so OnStart of the new instance calls
        /// CallStartSnake.
        /// </summary>
        public void Restart()
        {
            Game.Instance.IsPause = false;
            Time.timeScale = 1.0f;
            GameTool.IsReplay = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// 购买皮肤
        /// </summary>
        /// <param name="skin"></param>
        public void ConfirmBought(Skin skin)
        {
            PreBoughtSkin = skin;
            Bought();
        }

        /// <summary>
        /// Saves ownership, marks the skin card as bought, and charges SkinPrice. Coins are not
        /// checked here.
        /// </summary>
        public void Bought()
        {
            PrefData.BoughtSkin(PreBoughtSkin.SkinIndex);
            PreBoughtSkin.BeBought();

            UpdateCoins(-PreBoughtSkin.SkinPrice);
        }

        /// <summary>
        /// Positive values add coins; zero and negative values go to ReduceCoins with the absolute
        /// value, so -150 removes 150 and 0 calls ReduceCoins(0).
        /// </summary>
        public void UpdateCoins(int coins)
        {
            if (coins > 0)
            {
                PrefData.AddCoins(coins);
            }
            else
            {
                PrefData.ReduceCoins(Mathf.Abs(coins));
            }
        }

        public void PromitMsg(string msg)
        {
            ShowPromit().Toast(msg);
        }

        /// <summary>
        /// The message page, over the current page; which page is current, and what Back returns
        /// to, stay as they are.
        /// </summary>
        PromitView ShowPromit()
        {
            if (PromitView._instance == null)
            {
                // The new page is expected to set PromitView._instance itself, because the
                // instance is read right after Instantiate.
                Instantiate(Resources.Load<GameObject>("Scenes/" + SceneName.PromitView.ToString()), sceneParent);
            }
            // Moving it to the last sibling draws it after, and so on top of, the other pages
            // under sceneParent.
            PromitView._instance.transform.SetAsLastSibling();
            return PromitView._instance;
        }

        public void ClearAllBlock()
        {
            Transform root = GameObject.Find("ObjectRoot/BlockRoot").transform;
            // GetComponentsInChildren skips inactive objects by default, so only active blocks are
            // killed.
            Block[] blocks = root.GetComponentsInChildren<Block>();

            for (int i = 0; i < blocks.Length; i++)
            {
                blocks[i].Kill(true);
            }
        }

        /// <summary>
        /// The count is reread from PlayerPrefs on each call. For example, a stored 14 lets one
        /// more ad play; its success saves 15, and the next call is refused. Every failure path
        /// shows the end page's notice, using EndView.Instance.
        /// </summary>
        public void WatchAds(Action<bool> act)
        {
            PrefData.ADTimes = PlayerPrefs.GetInt("ADTimes", 0);
            // Reward ads are capped at 15 per stored count. At the cap, act hears false.
            if (PrefData.ADTimes >= 15)
            {
                act(false);
                return;
            }

            TJSDKBase.Instance.AnalyzeEvent("get_ads20", null);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                EndView.Instance.promiObj.SetActive(true);
                act(false);
            }
            else if (TJSDKBase.Instance.IsInsertReady())
            {
                TJSDKBase.Instance.ShowInsert((b) =>
                {
                    if (b)
                    {
                        WatchAdSuc();
                        act(true);
                    }
                    else
                    {
                        EndView.Instance.promiObj.SetActive(true);
                        act(false);
                    }
                }, null);
            }
            else
            {
                EndView.Instance.promiObj.SetActive(true);
                act(false);
            }
        }

        /// <summary>
        /// Increments and saves the ad count that WatchAds checks, then grants 10 coins and reports
        /// the bonus to analytics.
        /// </summary>
        public void WatchAdSuc()
        {
            PrefData.ADTimes++;
            PlayerPrefs.SetInt("ADTimes", PrefData.ADTimes);
            PrefData.AddCoins(10);
            TJSDKBase.Instance.AnalyzeEvent("5", null);
            Umeng.GA.Bonus("金币激励", 10, 1, Umeng.GA.BonusSource.Source5);
        }        

        public void Share()
        {
            // EncodeToJPG works only on a readable texture. The file is rewritten at the same path
            // on each share, replacing the last image.
            Texture2D tt = Resources.Load("Share/ShareImg") as Texture2D;
            byte[] btye = tt.EncodeToJPG();
            string path = string.Format("{0}/shareimg.jpg", Application.persistentDataPath);
            System.IO.File.WriteAllBytes(path, btye);
            string content = "强烈安利 贪吃蛇大战2048 这款游戏，全新的玩法，超好玩，简直有毒啊!";
            string url = TJSDKBase.Instance.sharePath;

            Debug.Log("share:" + content + url);
            TJSDKBase.Instance.Share("贪吃蛇大战2048", content, path, url, (bool b) =>
            {
                // On a successful share, skin index 20 is saved as owned and the "shareSate" key
                // is set to "true".
                if (b)
                {
                    PrefData.BoughtSkin(20);
                    PlayerPrefs.SetString("shareSate", "true");
                }
            }, null);
        }

        /// <summary>
        /// Unlocks share-only skins only on SkinItem-tagged objects present in the scene right now;
        /// saved data is not changed here. A failed share shows a message page.
        /// </summary>
        public void ShareCallback(bool b)
        {
            if (b)
            {
                GameObject[] skins = GameObject.FindGameObjectsWithTag("SkinItem");
                for (int i = 0; i < skins.Length; i++)
                {
                    if (skins[i].GetComponent<Skin>().skinGetWay == (SkinGetWay.share))
                    {
                        skins[i].GetComponent<Skin>().IsLocked = false;
                        skins[i].GetComponent<Skin>().LockImg.SetActive(false);
                    }
                }
            }
            else
            {
                PromitMsg("分享失败");
            }
        }

        public void ShowRank()
        {
            Debug.Log("rank");
            return;
        }

        public void Evaluate()
        {
            
        }


        public void Chanllenge()
        {
            Debug.Log("挑战模式");
            SwitchScene(SceneName.ChanllengeView, true);
            TJSDKBase.Instance.AnalyzeEvent("home_challenge", null);
        }

        public void PromitShare()
        {
            // The confirm button runs Share; the cancel button does nothing.
            ShowPromit().Hint("皮肤只能通过分享获得\n快去分享吧", Share, () => { }, "分享", "不了");
        }
        public void ShowTJAP()
        {
            if (PrefData.IsNoAD())
            {
                return;
            }
            // Started by name so that CloseTj can stop it, since a coroutine started by string can
            // be stopped only by StopCoroutine with the same string.
            StartCoroutine("ShowTjap");
        }

        public void CloseTj()
        {
            StopCoroutine("ShowTjap");
        }
        System.Collections.IEnumerator ShowTjap()
        {
            yield return new WaitForSeconds(0.5f);
            // tjmini is static and set to 1 only after an interstitial is shown, so from then on
            // this coroutine does nothing for the rest of the process, even across scene reloads.
            if (tjmini == 0)
            {
                // Random.Range with ints excludes the upper bound, so j is from 1 to 9. If
                // miniAdsValue were 0.5, the mini view would show for j from 1 to 5, 5 of 9 cases;
                // otherwise an interstitial is tried, falling back to the mini view when none is
                // ready.
                int j = UnityEngine.Random.Range(1, 10);
                if (j <= AdLocation.miniAdsValue * 10)
                {
                    TjminiCon.instance.StartShow();
                }
                else
                {
                    TJSDKBase.Instance.AnalyzeEvent("Insert_show_tjap", null);
                    if (TJSDKBase.Instance.IsInsertReady())
                    {
                        TJSDKBase.Instance.ShowInsert(null, null);
                        tjmini = 1;
                    }
                    else
                    {
                        TjminiCon.instance.StartShow();
                    }
                }
            }
        }
    }
}
