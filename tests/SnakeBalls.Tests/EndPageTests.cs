/*
 * Drives the end page and the pay, ad, share and rate actions on it and beside it, checking both
 * the UI and the recorded Java calls. Boot empties AndroidJavaObject.Calls before launching, so
 * the calls made at launch and by the test are all that LastJavaPay and the Contains checks see.
 * Die lets a round run until the snake dies and the end page shows. TapAndPay sets
 * AndroidJavaObject.NextPayAnswer before the tap; the answer arrives a frame later, and in these
 * tests "0|..." answers grant a purchase while "1" and "-1" do not. Static flags such as
 * Application.StandInOffline and TJSDKBase.AdsFail are switched back right after the one tap they
 * are meant for.
 */
using System.IO;
using System.Linq;
using BelviNia.EvviTec.Pay;
using GameFramework;
using SnakeBalls.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SnakeBalls.Tests
{
    /// The end page (revive, results, restart/home), and the pay, ad, share and rate calls on it and beside it.
    public class EndPageTests
    {
        /// A fresh launch, with the record of Java calls emptied.
        static string Boot()
        {
            // Clearing comes before Play.Boot so the init and callback calls made at launch stay
            // in the record.
            AndroidJavaObject.Calls.Clear();
            return Play.Boot();
        }

        /// Starts a round from the start page.
        static void StartRound()
        {
            Play.Tap("SnakeStart");
            Assert.Equal(UISceneManager.SceneName.GameView, Play.Page);
        }

        /// Lets the snake climb straight up until it dies on the blocks; returns the head's last position.
        static Vector3 Die()
        {
            Vector3 head = Vector3.zero;
            // The cap of 60 * 40 frames makes a snake that never dies fail the assertion below
            // instead of looping forever.
            for (int i = 0; i < 60 * 40 && !Game.Instance.IsGameOver; i++)
            {
                // The position is taken before each frame, so it holds the head's place on the
                // last frame before death.
                head = BallSnake.Instance.MainBall.transform.position;
                StandIn.Frame();
            }
            Assert.True(Game.Instance.IsGameOver, "the snake did not die");
            // One more frame lets the end page replace the game page.
            StandIn.Frame();
            Assert.Equal(UISceneManager.SceneName.EndView, Play.Page);
            return head;
        }

        static bool Shown(string path) => Kit.Find(path) != null;

        /// <summary>
        /// Counts Block components under the block root; zero right after a revive shows the field
        /// was cleared.
        /// </summary>
        static int LiveBlocks() => GameObject.Find("ObjectRoot/BlockRoot").GetComponentsInChildren<Block>().Length;

        /// <summary>
        /// Returns null when no pay call was recorded, which the ad revive test relies on.
        /// </summary>
        static string LastJavaPay() => AndroidJavaObject.Calls.LastOrDefault(c => c.Contains(".pay("));

        /// Sets the answer of the next pay call and taps the button that pays; the answer arrives on the next frame.
        static void TapAndPay(string path, string answer)
        {
            // The answer must be set before the tap, because the pay request is made during the
            // tap.
            AndroidJavaObject.NextPayAnswer = answer;
            Play.Tap(path);
            StandIn.Frame();
        }

        [Fact]
        public void AdReviveRelaunchesTheSnakeWhereItDiedAndTheRoundGoesOn()
        {
            Boot();
            StartRound();
            Vector3 death = Die();
            Assert.True(Shown("Revive/Revive"));
            // The end page starts a countdown at 3, and the first death offers the ad revive.
            Assert.Equal("3", Kit.Find("Revive/Counter").GetComponent<Text>().text);
            Assert.Equal("观看广告\n免费复活", Kit.Find("Revive/Revive/Text").GetComponent<Text>().text);

            Play.Tap("Revive/Revive");
            Assert.False(Game.Instance.IsGameOver);
            Assert.Equal(0, LiveBlocks());
            Assert.True(BallSnake.Instance.BallCount > 0);
            // The revived head must be within 2 units of the height it died at; a second later it
            // must be above that band, with time scale back to 1.
            Assert.InRange(BallSnake.Instance.MainBall.transform.position.y, death.y - 2, death.y + 2);
            StandIn.Frame();
            // The end page is gone one frame after the revive, and the game page is back.
            Assert.Null(Kit.Find("EndView(Clone)"));
            Assert.NotNull(GameView.Instance);

            StandIn.Wait(1);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(BallSnake.Instance.MainBall.transform.position.y > death.y + 2);

            // A round left by Home after an ad revive: the next round's ad stage still shows the ad.
            Play.Tap("Pause");
            Play.Tap("PauseMenu/Home");
            StartRound();
            Die();
            Play.Tap("Revive/Revive");
            Assert.False(Game.Instance.IsGameOver);
            // No pay call is recorded, so the revive in the new round was again the ad one.
            Assert.Null(LastJavaPay());
            Play.NoErrors();
        }

        [Fact]
        public void AdReviveFailsOfflineOrUnwatchedWithThePromptAndTheResults()
        {
            Boot();
            StartRound();
            Die();
            // Offline, the ad revive fails: a prompt and the results appear and the round stays
            // over.
            Application.StandInOffline = true;
            Play.Tap("Revive/Revive");
            Application.StandInOffline = false;
            Assert.True(Shown("EndView(Clone)/Prompt"));
            Assert.True(Shown("EndView(Clone)/Result"));
            Assert.True(Game.Instance.IsGameOver);

            Play.Tap("Panel/Restart");
            StandIn.Frame();
            Die();
            // An ad that fails to play ends the same way, and the time scale is left at 1.
            TJSDKBase.AdsFail = true;
            Play.Tap("Revive/Revive");
            TJSDKBase.AdsFail = false;
            Assert.True(Shown("EndView(Clone)/Prompt"));
            Assert.True(Shown("EndView(Clone)/Result"));
            Assert.True(Game.Instance.IsGameOver);
            Assert.Equal(1f, Time.timeScale);
            Play.NoErrors();
        }

        [Fact]
        public void PayReviveFollowsTheAdReviveAndUnpaidShowsTheResults()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Revive/Revive");
            // After the ad revive, the second death offers the paid revive and a finish button.
            Die();
            Assert.Equal("一元购买\n复活", Kit.Find("Revive/Revive/Text").GetComponent<Text>().text);
            Assert.True(Shown("Revive/FinishGame"));

            Play.Tap("Revive/Revive");
            // The paid revive costs 1; this test sets no paid answer, so on the next frame the
            // results appear and the revive button is gone.
            Assert.Equal("com.x7pay.Main.pay(1, 购买复活, 一元购买复活)", LastJavaPay());
            StandIn.Frame();
            Assert.True(Game.Instance.IsGameOver);
            Assert.True(Shown("EndView(Clone)/Result"));
            Assert.False(Shown("Revive/Revive"));
            Play.NoErrors();
        }

        [Fact]
        public void APaidOrStoredPayReviveRevivesOnceAndTheNextDeathShowsTheResults()
        {
            Boot();
            // With ads removed, the first death goes straight to the paid revive; a paid answer
            // revives once and clears the blocks.
            PrefData.RemoveAD();
            StartRound();
            Die();
            TapAndPay("Revive/Revive", "0|order1");
            Assert.False(Game.Instance.IsGameOver);
            Assert.Equal(0, LiveBlocks());
            Die();
            Assert.False(Shown("Revive/Revive"));
            Assert.True(Shown("EndView(Clone)/Result"));

            Play.Tap("Panel/Restart");
            StandIn.Frame();
            // A stored paid revive is used up on the next death without any new pay call, as the
            // count taken before Die shows.
            PrefData.SetPayRevive("yes");
            int calls = AndroidJavaObject.Calls.Count;
            Die();
            Play.Tap("Revive/Revive");
            Assert.False(Game.Instance.IsGameOver);
            Assert.False(PrefData.GetPayRevive());
            Assert.DoesNotContain(AndroidJavaObject.Calls.Skip(calls), c => c.Contains(".pay("));
            Play.NoErrors();
        }

        [Fact]
        public void GivingUpShowsTheResultsWithCoinsSkinsAndTheRatePrompt()
        {
            Boot();
            // The 40 coins added before the round appear on the results, with 10 skins, the three
            // panel buttons and the rate prompt.
            PrefData.AddCoins(40);
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            StandIn.Wait(1);
            Assert.Equal("40", Kit.Find("Result/Coins/CoinText").GetComponent<Text>().text);
            Assert.Equal(10, Kit.Find("Skins/Scroll/Content").GetComponentsInChildren<Skin>().Length);
            Assert.True(Shown("Panel/Restart") && Shown("Panel/Home") && Shown("Panel/WatchAd"));
            Assert.True(Shown("RatePanel/RateNow"));
            Assert.Null(Kit.Find("GameView(Clone)"));
            Play.NoErrors();
        }

        [Fact]
        public void ResultsFollowTheCountdownAndTheFinishButtonWithTheSharePromptOnceRated()
        {
            Boot();
            StartRound();
            Die();
            // Five seconds of countdown bring up the results, and the first results show the rate
            // prompt.
            StandIn.Wait(5);
            Assert.True(Shown("EndView(Clone)/Result"));
            Assert.True(Shown("RatePanel/RateNow"));
            Play.Tap("RatePanel/RateNow");

            Play.Tap("Panel/Restart");
            StandIn.Frame();
            Die();
            Play.Tap("Revive/Revive");
            Die();
            // Once rated, the results reached by the finish button show the share prompt instead.
            Play.Tap("Revive/FinishGame");
            Assert.True(Shown("EndView(Clone)/Result"));
            Assert.False(Shown("RatePanel/RateNow"));
            Assert.True(Shown("SharePanel/ShareNow"));
            Play.Tap("SharePanel/ShareNow");

            Play.Tap("Panel/Restart");
            StandIn.Frame();
            Die();
            // After sharing, later results show no share prompt.
            Play.Tap("Continue/Continue");
            Assert.False(Shown("SharePanel/ShareNow"));
            Play.NoErrors();
        }

        [Fact]
        public void RestartStartsANewRoundAtOnceAndHomeShowsTheStartPage()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            Play.Tap("Panel/Restart");
            StandIn.Frame();
            Assert.Equal(UISceneManager.SceneName.GameView, Play.Page);
            Assert.True(Game.Instance.IsGameStarted);
            // Restart begins a fresh round at once, not a replay, with the score back at 0.
            Assert.False(GameTool.IsReplay);
            Assert.Equal(0, GameFramework.SimpleGame.ScoreManager.Instance.Score);

            Die();
            Play.Tap("Continue/Continue");
            // Home goes to the start page with no round running; a round started from there has
            // climbed above y = 1 one second later.
            Play.Tap("Panel/Home");
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Assert.False(Game.Instance.IsGameStarted);
            StartRound();
            StandIn.Wait(1);
            Assert.True(Game.Instance.IsGameStarted);
            Assert.True(BallSnake.Instance.MainBall.transform.position.y > 1);
            Play.NoErrors();
        }

        [Fact]
        public void WatchingAnAdGivesTenCoinsFromTheEndPageAndTheShop()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            // Each watched ad gives 10 coins, from the end page or the shop, and ADTimes counts 2
            // for the two ads.
            Play.Tap("Panel/WatchAd");
            Assert.Equal(10, PrefData.GetCoins());
            Assert.Equal("10", Kit.Find("Result/Coins/CoinText").GetComponent<Text>().text);
            StandIn.Wait(1);
            Play.Tap("Panel/Shop");
            Play.Tap("ShopView(Clone)/WatchAd");
            Assert.Equal(20, PrefData.GetCoins());
            Assert.Equal(2, PlayerPrefs.GetInt("ADTimes"));
            Play.NoErrors();
        }

        [Fact]
        public void AdCoinsStopAtFifteenAndFailOffline()
        {
            string data = Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            // Offline, the ad gives no coins and shows a prompt.
            Application.StandInOffline = true;
            Play.Tap("Panel/WatchAd");
            Application.StandInOffline = false;
            Assert.True(Shown("EndView(Clone)/Prompt"));
            Assert.Equal(0, PrefData.GetCoins());

            // With 14 ads already counted, the first tap reaches 15 and pays 10 coins, the second
            // pays nothing, and later results hide the button.
            PlayerPrefs.SetInt("ADTimes", 14);
            Play.Tap("Panel/WatchAd");
            Play.Tap("Panel/WatchAd");
            Assert.Equal(10, PrefData.GetCoins());
            Assert.Equal(15, PlayerPrefs.GetInt("ADTimes"));
            Play.Tap("Panel/Restart");
            StandIn.Frame();
            Die();
            Play.Tap("Continue/Continue");
            Assert.False(Shown("Panel/WatchAd"));

            // After a relaunch with the same save, the shop's ad also gives nothing beyond the
            // limit.
            Play.Boot(data);
            Play.Tap("Shop");
            Play.Tap("WatchAd");
            Assert.Equal(10, PrefData.GetCoins());
            Assert.Equal(15, PlayerPrefs.GetInt("ADTimes"));
            Play.NoErrors();
        }

        [Fact]
        public void SharingOwnsSkinTwentyAndRecordsTheShare()
        {
            string data = Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            Assert.True(PrefData.IsLockedSkin(20));
            // Sharing unlocks skin 20, records the share as "true" under shareSate and writes
            // shareimg.jpg into the save location returned by Boot.
            Play.Tap("Panel/Share");
            Assert.False(PrefData.IsLockedSkin(20));
            Assert.Equal("true", PlayerPrefs.GetString("shareSate"));
            Assert.True(File.Exists(Path.Combine(data, "shareimg.jpg")));
            Play.NoErrors();
        }

        [Fact]
        public void RatingOpensTheStorePageOnceAndEndsTheRatePrompt()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            // Rating makes one store-page call, hides the prompt and stores the rate state.
            Play.Tap("RatePanel/RateNow");
            Assert.Contains("com.tjutil.JumpRate.rate(taptap)", AndroidJavaObject.Calls);
            Assert.False(Shown("RatePanel/RateNow"));
            Assert.Equal("false", PlayerPrefs.GetString("isgame"));
            Assert.Equal(1, PlayerPrefs.GetInt("RateState"));
            Assert.False(PrefData.IsGame());
            Play.NoErrors();
        }

        [Fact]
        public void UnlockAllFromTheEndPageOwnsEverySkinOnlyWhenPaid()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            // An unpaid answer of "1" still makes the 30-unit pay call but unlocks nothing and
            // keeps the button.
            TapAndPay("Skins/Scroll/Content/UnlockAll", "1");
            Assert.Equal("com.x7pay.Main.pay(30, 全部解锁, 30元解锁全部皮肤)", LastJavaPay());
            Assert.False(PrefData.IsUnlockAllSkin());
            Assert.True(PrefData.IsLockedSkin(10));
            Assert.True(Shown("Skins/Scroll/Content/UnlockAll"));

            // A paid answer unlocks every configured skin, hides the button and refreshes the
            // skins shown on the page.
            TapAndPay("Skins/Scroll/Content/UnlockAll", "0|order1");
            Assert.True(PrefData.IsUnlockAllSkin());
            Assert.All(SkinConfig.Instance.Infos, info => Assert.False(PrefData.IsLockedSkin(info.skinIndex)));
            Assert.False(Shown("Skins/Scroll/Content/UnlockAll"));
            Assert.All(ShowedList._instance.skins, skin => Assert.False(skin.IsLocked));
            Play.NoErrors();
        }

        [Fact]
        public void UnlockAllFromTheShopOwnsEverySkinWhenPaid()
        {
            Boot();
            Play.Tap("Shop");
            // The shop's unlock-all button grants the same when paid, and the shop's skins show
            // unlocked.
            TapAndPay("Buttons/UnlockAll", "0|order1");
            Assert.True(PrefData.IsUnlockAllSkin());
            Assert.All(ShopItems._instance.skins, skin => Assert.False(skin.IsLocked));
            Play.NoErrors();
        }

        [Fact]
        public void RemovingAdsFromTheStartPageHidesTheBannerAndEveryAdOffer()
        {
            Boot();
            // An unpaid answer of "1" leaves ads on after the 6-unit pay call.
            TapAndPay("RemoveAds", "1");
            Assert.Equal("com.x7pay.Main.pay(6, 去除广告, 6元去除广告)", LastJavaPay());
            Assert.False(PrefData.IsNoAD());

            TapAndPay("RemoveAds", "0|order1");
            // Once paid, ads are marked removed in the save and in the SDK, and AwakeTime becomes
            // 999.
            Assert.True(PrefData.IsNoAD());
            Assert.True(TJSDKBase.Instance.IsAdRemoved);
            Assert.Equal(999, TJSDKBase.Instance.AwakeTime);
            // With ads removed, the round has no banner, death offers only the paid revive, the
            // results have no WatchAd, and the start page drops RemoveAds.
            StartRound();
            Assert.False(TJSDKBase.Instance.IsBannerShown);
            Assert.False(Shown("CloseBanner"));
            Die();
            Assert.Equal("一元购买\n复活", Kit.Find("Revive/Revive/Text").GetComponent<Text>().text);
            Play.Tap("Revive/FinishGame");
            Assert.False(Shown("Panel/WatchAd"));
            Play.Tap("Panel/Home");
            StandIn.Frame();
            Assert.False(Shown("RemoveAds"));
            Play.NoErrors();
        }

        [Fact]
        public void TheBannerShowsInARoundAndItsCloseButtonOffersToRemoveAds()
        {
            Boot();
            StartRound();
            Assert.True(TJSDKBase.Instance.IsBannerShown);
            // Closing the banner hides it and its button and asks for the same 6-unit no-ads
            // purchase; the unpaid answer leaves ads on.
            TapAndPay("CloseBanner", "1");
            Assert.False(TJSDKBase.Instance.IsBannerShown);
            Assert.False(Shown("CloseBanner"));
            Assert.Equal("com.x7pay.Main.pay(6, 去除广告, 6元去除广告)", LastJavaPay());
            Assert.False(PrefData.IsNoAD());

            Play.Tap("Pause");
            Play.Tap("PauseMenu/Home");
            StandIn.Frame();
            // When ads fail at the start of a round, neither the banner nor its close button
            // appears.
            TJSDKBase.AdsFail = true;
            StartRound();
            TJSDKBase.AdsFail = false;
            Assert.False(TJSDKBase.Instance.IsBannerShown);
            Assert.False(Shown("CloseBanner"));

            Play.Tap("Pause");
            Play.Tap("PauseMenu/Home");
            StandIn.Frame();
            StartRound();
            // A paid answer to the banner's offer removes ads.
            TapAndPay("CloseBanner", "0|order1");
            Assert.True(PrefData.IsNoAD());
            Play.NoErrors();
        }

        [Fact]
        public void TheCloseBannerManagerBuysNoAdsThroughTheEndPage()
        {
            Boot();
            StartRound();
            Die();
            Play.Tap("Continue/Continue");
            // This manager's close button asks for 2 units instead of 6 and, when paid, removes
            // ads the same way.
            CloseBannerManager.Instance.Show();
            TapAndPay("CloseBtn", "0|order1");
            Assert.Equal("com.x7pay.Main.pay(2, 去除广告, 2元去除广告)", LastJavaPay());
            Assert.True(PrefData.IsNoAD());
            Assert.True(TJSDKBase.Instance.IsAdRemoved);
            Play.NoErrors();
        }

        [Fact]
        public void CoinPacksAddTheirCoinsOnlyWhenPaid()
        {
            Boot();
            Play.Tap("Shop");
            // An answer of "-1" adds no coins.
            TapAndPay("Buttons/Buy800", "-1");
            Assert.Equal("com.x7pay.Main.pay(6, 800金币, 6元800金币)", LastJavaPay());
            Assert.Equal(0, PrefData.GetCoins());
            // Three paid packs add 300 + 800 + 2000 = 3100 coins, and the shop's text shows the
            // total.
            TapAndPay("Buttons/Buy300", "0|order1");
            TapAndPay("Buttons/Buy800", "0|order2");
            TapAndPay("Buttons/Buy2000", "0|order3");
            Assert.Equal("com.x7pay.Main.pay(12, 2000金币, 12RMB2000金币)", LastJavaPay());
            Assert.Equal(3100, PrefData.GetCoins());
            Assert.Equal("3100", Kit.Find("ShopView(Clone)/CoinText").GetComponent<Text>().text);
            Play.NoErrors();
        }

        /// Starts the named channel the way TJSDKBase.Setup does (by its class name, with the config's keys) and
        /// makes it the SDK's pay channel.
        static void UseChannel(string name)
        {
            // The class is looked up by its name in the pay namespace with throwOnError set, so a
            // misspelt name fails the test.
            var channel = (PayBase)System.Activator.CreateInstance(typeof(PayBase).Assembly.GetType("BelviNia.EvviTec.Pay." + name, true));
            // The seven keys "1" to "7" are what the channel passes on to its Java init, as
            // HuaweiRestoresItsPurchasesAndClearsEachRequest checks.
            channel.Init("1", "2", "3", "4", "5", "6", "7");
            // Replacing the SDK's payChannel field makes the next purchase use this channel.
            Kit.Set(TJSDKBase.Instance, "payChannel", channel);
        }

        static void JavaAnswers(string answer)
        {
            // Sends OnPayResult to the TJSDK object, the receiver that boot registers with
            // setCallBack, as a Java-side answer would arrive.
            GameObject.Find("TJSDK").SendMessage("OnPayResult", answer);
        }

        /// <summary>
        /// Every channel buys the same 6-unit no-ads item, but each formats its own call: the price
        /// appears as 6, 60, 600 or 6.00, and some channels pass fewer arguments.
        /// </summary>
        [Theory]
        [InlineData("HuaweiPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("IapPay", "com.iapppay.Main.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("JinliPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("M4399Pay", "com.m4399.pay.Main.pay(6, 去除广告)")]
        [InlineData("MeizuPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("MiguPay", "com.migu.Main.pay(2, 6)")]
        [InlineData("MzwPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("NubiaPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("OppoPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(600, 去除广告, 6元去除广告)")]
        [InlineData("PapaPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6.00, 去除广告, 6元去除广告)")]
        [InlineData("QihooPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(600, 去除广告, 6元去除广告)")]
        [InlineData("SamsungPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(600, 去除广告)")]
        [InlineData("SougouPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("UCPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("VivoPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6.00, 去除广告, 6元去除广告)")]
        [InlineData("X7Pay", "com.x7pay.Main.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("XiaomiPay", "com.mi.pay.Main.pay(6)")]
        [InlineData("YYBPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(60, 去除广告, 6元去除广告)")]
        [InlineData("ZhuoyiOldPay", "com.unity3d.player.UnityPlayer.currentActivity.pay(6, 去除广告, 6元去除广告)")]
        [InlineData("ZhuoyiPay", "com.zhuoyi.pay.Main.pay(600, 去除广告, 6元去除广告)")]
        public void EachPayChannelCallsItsJavaSideWithItsOwnArgumentsAndAPaidAnswerGrants(string channel, string javaPay)
        {
            Boot();
            UseChannel(channel);
            TapAndPay("RemoveAds", "0|order1");
            Assert.Equal(javaPay, LastJavaPay());
            Assert.True(PrefData.IsNoAD());
            Play.NoErrors();
        }

        [Fact]
        public void TheConfiguredChannelAnswersPaidOnlyForZeroAndNothingForAnUnknownCode()
        {
            Boot();
            // The default channel is started and given its callback during boot, which is why Boot
            // clears the record before launching.
            Assert.Contains("com.x7pay.Main.init(demo-app-id, demo-app-key)", AndroidJavaObject.Calls);
            Assert.Contains("com.x7pay.Main.setCallBack(TJSDK, OnPayResult)", AndroidJavaObject.Calls);
            var answers = new System.Collections.Generic.List<bool>();
            // Four answers produce three callbacks: "0|order1" gives true, "1" and "-1" give
            // false, and the unknown code "2" gives no callback.
            foreach (string code in new[] { "0|order1", "1", "-1", "2" })
            {
                AndroidJavaObject.NextPayAnswer = code;
                TJSDKBase.Instance.PayAndroid("3", "300金币", "3RMB300金币", answers.Add);
                StandIn.Frame();
            }
            Assert.Equal(new[] { true, false, false }, answers);
            Play.NoErrors();
        }

        [Fact]
        public void HuaweiRestoresItsPurchasesAndClearsEachRequest()
        {
            Boot();
            UseChannel("HuaweiPay");
            // Starting this channel sends its init with the seven keys and a login.
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.init(1, 2, 3, 4, 5, 6, 7)", AndroidJavaObject.Calls);
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.loginGame()", AndroidJavaObject.Calls);
            TapAndPay("RemoveAds", "0|order1");
            // After a paid purchase the channel clears that order's id.
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.removeCacheRequestId(order1)", AndroidJavaObject.Calls);

            // Each "restore|item|id" message grants the named item: coins, a stored revive, or all
            // skins.
            JavaAnswers("restore|300金币|r1");
            JavaAnswers("restore|800金币|r2");
            JavaAnswers("restore|1200金币|r3");
            Assert.Equal(3100, PrefData.GetCoins());
            JavaAnswers("restore|购买复活|r4");
            Assert.True(PrefData.GetPayRevive());
            JavaAnswers("restore|全部解锁|r5");
            Assert.True(PrefData.IsUnlockAllSkin());
            Assert.All(SkinConfig.Instance.Infos, info => Assert.False(PrefData.IsLockedSkin(info.skinIndex)));
            Assert.True(TJSDKBase.Instance.IsAdRemoved);
            // Every restored id from r1 to r5 is cleared afterwards.
            for (int i = 1; i <= 5; i++)
                Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.removeCacheRequestId(r" + i + ")", AndroidJavaObject.Calls);
            Play.NoErrors();
        }

        [Fact]
        public void AnalyticsPrintOneLinePerCallOnTheEndPagePaths()
        {
            Boot();
            var output = new StringWriter();
            var console = System.Console.Out;
            // Console output is captured only around the actions; the finally block restores it
            // even if an action throws.
            System.Console.SetOut(output);
            try
            {
                StartRound();
                Die();
                Play.Tap("Continue/Continue");
                Play.Tap("Panel/WatchAd");
                StandIn.Wait(1);
                CloseBannerManager.Instance.Show();
                TapAndPay("CloseBtn", "0|order1");
            }
            finally
            {
                System.Console.SetOut(console);
            }
            // Splitting on '\n' and trimming '\r' accepts either line ending.
            string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            foreach (string line in new[] { "[Umeng] StartLevel level0", "[Umeng] FinishLevel level0", "[Umeng] Bonus 金币激励 10 1 Source5",
                "[Analytics] event get_ads20", "[Analytics] event NO_ADS", "[Analytics] pay 2 去除广告" })
                Assert.Single(lines, line);
            Play.NoErrors();
        }
    }
}
