/*
 * Drives the shop, skins, themes, start page, redeem codes and prize machine end to end through
 * player taps, then checks the saved progress and the visible UI. Most tests seed progress through
 * BootWith, which writes the values and then relaunches on the same data folder, so each state is
 * read back after a restart. The helpers OpenShop, TapCard, Back, PlayToTheResults and Draw each
 * end by waiting or asserting until the page they lead to is showing, so the next tap lands on it.
 * Play.NoErrors closes each test.
 */
using System;
using System.IO;
using System.Linq;
using SnakeBalls.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SnakeBalls.Tests
{
    /// Issue 6: the shop, skins, themes, the start page's preview and dots, redeem codes, the prize machine.
    public class ShopTests
    {
        /// <summary>
        /// Looked up again on every read, so after a relaunch it gives the new start page and not
        /// the destroyed one.
        /// </summary>
        static StartView StartPage => UISceneManager.Instance.GetCurSceneObj().GetComponent<StartView>();

        /// A fresh launch on a data folder that already holds the given progress (a new folder unless again).
        static void BootWith(Action progress, bool again = false)
        {
            // With again, the current folder is reused and earlier progress stays; otherwise
            // Play.Boot() launches on a new folder and returns its path. The progress action runs
            // inside that launch, and the second boot must then load it from disk.
            string data = again ? StandIn.DataPath : Play.Boot();
            progress();
            Play.Boot(data);
        }

        static void OpenShop()
        {
            // The half-second wait lets the page change finish before the page is checked.
            Play.Tap("Shop");
            StandIn.Wait(0.5f);
            Assert.Equal(UISceneManager.SceneName.ShopView, Play.Page);
        }

        /// The shop card of a skin, tapped as the player taps it.
        static Skin TapCard(int skinIndex)
        {
            // Finds the card by skin index rather than by list position, then taps it through its
            // sibling index under Content, the way a player would reach it.
            var card = ShopItems._instance.skins.Single(s => s.SkinIndex == skinIndex);
            Play.Tap("SkinShop/Scroll/Content/#" + card.transform.GetSiblingIndex());
            return card;
        }

        static void Back()
        {
            Play.Tap("Back");
            StandIn.Wait(0.5f);
        }

        /// Starts a round, lets the snake die and gives up the revives: the results with the skins.
        static void PlayToTheResults()
        {
            Play.Tap("SnakeStart");
            // Polls for at most 60 seconds (120 × 0.5 s) for the snake to die and the end page to
            // open.
            for (int i = 0; i < 120 && Play.Page != UISceneManager.SceneName.EndView; i++)
                StandIn.Wait(0.5f);
            // Declines revives by tapping Continue whenever it shows, for at most 20 half-second
            // rounds, until the end page's shop button appears.
            for (int i = 0; i < 20 && Kit.Find("Panel/Shop") == null; i++)
            {
                if (Kit.Find("Continue/Continue") != null) Play.Tap("Continue/Continue");
                StandIn.Wait(0.5f);
            }
            Assert.NotNull(Kit.Find("Skins/Scroll/Content"));
        }

        [Fact]
        public void ShopOpensFromStartAndEndPagesSwitchesTabsAndGoesBackWhereItCameFrom()
        {
            Play.Boot();
            OpenShop();
            // From the start page the state is OnStore; from the end page (further down) it is
            // OnStoreSecond, and that is what decides where Back returns.
            Assert.Equal(GameState.OnStore, PKListener.State);
            var shop = ShopView.Instance;
            Play.Tap("ThemeTab");
            Assert.True(shop.themeShopView.activeSelf);
            Assert.False(shop.skinShopView.activeSelf);
            Play.Tap("SkinTab");
            Assert.True(shop.skinShopView.activeSelf);
            Back();
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            // Unity's == reports a destroyed object as null, so this checks that Back destroyed
            // the shop instead of only hiding it.
            Assert.True(shop == null);

            PlayToTheResults();
            var end = UISceneManager.Instance.GetCurSceneObj();
            Play.Tap("Panel/Shop");
            StandIn.Wait(0.5f);
            Assert.Equal(GameState.OnStoreSecond, PKListener.State);
            shop = ShopView.Instance;
            Back();
            Assert.True(shop == null);
            // Back from a shop opened on the end page must bring that same end page back, still
            // active, rather than the start page.
            Assert.True(end.activeInHierarchy);
            Assert.Same(end, UISceneManager.Instance.GetCurSceneObj());
            UISceneManager.Instance.HidePreScene();
            StandIn.Frame();
            // HidePreScene hides the page before the current one; the end page must not be
            // destroyed by it.
            Assert.True(end != null, "the end page is not also the page before it");

            // The end page's skins work as before the visit: a tap selects the card there.
            Play.Tap("Skins/Scroll/Content/#3");
            // The state must be back to OnEnd, or the card tap would be handled as if the shop
            // were still open.
            Assert.Equal(GameState.OnEnd, PKListener.State);
            // Child #0 of Content is not a card (the first card sits at sibling index 1), so "#3"
            // is the third card and selectedTempSkin is 2.
            Assert.Equal(2, ShowedList._instance.selectedTempSkin);
            Play.NoErrors();
        }

        [Fact]
        public void MessagesShowOverTheShopAndTheShareSkinAsksToShareUntilYes()
        {
            Play.Boot();
            OpenShop();
            Play.Tap("WatchAd");
            // After the ad reward, confirming the toast must remove the message view and leave the
            // shop open under it.
            Assert.Equal("获取金币成功", Kit.Find("Toast/Text").GetComponent<Text>().text);
            Play.Tap("Toast/Ok");
            Assert.Null(Kit.Find("PromitView(Clone)"));
            Assert.Equal(UISceneManager.SceneName.ShopView, Play.Page);

            TapCard(20);
            Assert.Equal("皮肤只能通过分享获得\n快去分享吧", Kit.Find("Hint/Text").GetComponent<Text>().text);
            Assert.Null(Kit.Find("Toast"));
            Play.Tap("Hint/No");
            Assert.Null(Kit.Find("PromitView(Clone)"));
            // Declining the share hint leaves skin 20 locked; only Yes unlocks it.
            Assert.True(PrefData.IsLockedSkin(20));
            TapCard(20);
            Play.Tap("Hint/Yes");
            Assert.False(PrefData.IsLockedSkin(20));
            Back();
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Play.NoErrors();
        }

        [Fact]
        public void ShopListsEverySkinAndATapBuysAndEquipsIt()
        {
            BootWith(() => PrefData.AddCoins(150));
            OpenShop();
            var cards = ShopItems._instance.skins;
            // Cards follow the config's order one for one, so a skin added to SkinConfig must also
            // show up here.
            Assert.Equal(SkinConfig.Instance.Infos.Select(i => i.skinIndex), cards.Select(c => c.SkinIndex));
            foreach (var card in cards.Where(c => c.skinGetWay == SkinGetWay.coin && c.IsLocked))
            {
                Assert.True(card.SkinPriceText.gameObject.activeInHierarchy);
                Assert.Equal(card.SkinPrice.ToString(), card.SkinPriceText.text);
                Assert.True(card.LockImg.activeSelf);
            }

            // With 150 coins, buying skin 2 leaves 50, so skin 2 costs 100; the buy also equips
            // the skin on the snake.
            var bought = TapCard(2);
            Assert.Equal(50, PrefData.GetCoins());
            Assert.Equal("50", ShopView.Instance.coinText.text);
            Assert.False(PrefData.IsLockedSkin(2));
            Assert.False(bought.LockImg.activeSelf);
            Assert.False(bought.SkinPriceText.gameObject.activeSelf);
            Assert.Equal(2, PrefData.GetCurrentSkin());
            Assert.Equal(2, BallSnake.Instance.currentSkin.skinIndex);
            Play.NoErrors();
        }

        [Fact]
        public void ShortOfCoinsOnlyShakesTheCoinsAndAnOwnedSkinIsEquippedForFree()
        {
            // 90 coins is short of skin 3's price, and skin 9 is already owned from the seeded
            // progress.
            BootWith(() => { PrefData.AddCoins(90); PrefData.BoughtSkin(9); });
            OpenShop();
            var coins = ShopView.Instance.coinText.transform;
            var locked = TapCard(3);
            StandIn.Wait(0.2f);
            // A tap on an unaffordable card only plays a scale animation on the coin text; 0.2 s
            // in, the scale is no longer one.
            Assert.NotEqual(Vector3.one, coins.localScale);
            Assert.True(locked.IsLocked);
            Assert.True(PrefData.IsLockedSkin(3));
            Assert.Equal(90, PrefData.GetCoins());
            // A failed buy must not equip anything, so the current skin stays at the default 0.
            Assert.Equal(0, PrefData.GetCurrentSkin());

            var owned = TapCard(9);
            Assert.Equal(9, PrefData.GetCurrentSkin());
            Assert.Equal(9, BallSnake.Instance.currentSkin.skinIndex);
            Assert.Equal(0.4f, BallSnake.Instance.spacing);
            // Board marks the equipped card.
            Assert.True(owned.Board.activeSelf);
            Assert.Equal(90, PrefData.GetCoins());
            Play.NoErrors();
        }

        [Fact]
        public void EndPageCarouselShowsTheCurrentSkinFirstAndATapBuysOrEquips()
        {
            BootWith(() => PrefData.AddCoins(210));
            PlayToTheResults();
            var cards = ShowedList._instance.skins;
            // The end page's list puts the current skin (0 after a fresh boot) first, followed by
            // a fixed set of skin indices.
            Assert.Equal(new[] { 0, 10, 6, 23, 25, 35, 37, 33, 32, 39 }, cards.Select(c => c.SkinIndex));
            Assert.Equal(1, cards[0].transform.GetSiblingIndex());
            Assert.True(cards[0].Board.activeSelf);

            // With 210 coins, "#3" is the third card, skin 6; buying it leaves 10, so it costs
            // 200.
            Play.Tap("Skins/Scroll/Content/#3");
            Assert.Equal(2, ShowedList._instance.selectedTempSkin);
            Assert.Equal(10, PrefData.GetCoins());
            Assert.False(PrefData.IsLockedSkin(6));
            Assert.Equal(6, PrefData.GetCurrentSkin());

            var shopButton = Kit.Find("Panel/Shop").transform;
            // Skin 10 costs more than the 10 coins left, so on this page the shop button shakes in
            // place of the coin text, and nothing is bought.
            Play.Tap("Skins/Scroll/Content/#2");
            StandIn.Wait(0.2f);
            Assert.NotEqual(Vector3.one, shopButton.localScale);
            Assert.True(PrefData.IsLockedSkin(10));
            Assert.Equal(10, PrefData.GetCoins());

            Play.Tap("Panel/Home");
            // The skin equipped on the end page is the one the snake wears after going home.
            Assert.Equal(6, BallSnake.Instance.currentSkin.skinIndex);
            Play.NoErrors();
        }

        [Fact]
        public void ShopRedDotShowsWhenCoinsReachTheCheapestLockedSkin()
        {
            BootWith(() => PrefData.AddCoins(90));
            Assert.False(StartPage.shopRedDot.activeSelf);
            OpenShop();
            Back();
            Assert.False(StartPage.shopRedDot.activeSelf);
            // 90 + 10 = 100 coins reaches the cheapest locked skin (100), so the dot appears only
            // after the relaunch recomputes it.
            BootWith(() => PrefData.AddCoins(10), true);
            Assert.True(StartPage.shopRedDot.activeSelf);

            // Buying both 100-coin skins leaves 120 coins; the cheapest left costs 150.
            PrefData.AddCoins(220);
            OpenShop();
            TapCard(2);
            TapCard(3);
            Back();
            Assert.Equal(120, PrefData.GetCoins());
            Assert.False(StartPage.shopRedDot.activeSelf);
            // 120 + 30 = 150 reaches the new cheapest locked price, so the dot returns.
            BootWith(() => PrefData.AddCoins(30), true);
            Assert.True(StartPage.shopRedDot.activeSelf);
            // With UnlockAll set no skin is locked, so no price can be reached and the dot stays
            // off.
            BootWith(() => PlayerPrefs.SetString("UnlockAll", "true"), true);
            Assert.False(StartPage.shopRedDot.activeSelf);
            Play.NoErrors();
        }

        [Fact]
        public void BuyingAThemeDressesTheStartPageTheGamePageAndNewBlocks()
        {
            BootWith(() => PrefData.AddCoins(600));
            OpenShop();
            Play.Tap("ThemeTab");
            StandIn.Wait(0.5f);
            Play.Tap("ThemeShop/Scroll/Content/Theme1");
            StandIn.Wait(0.6f);
            // 600 − 500: the Christmas theme costs 500, and buying it also puts it in use.
            Assert.Equal(100, PrefData.GetCoins());
            Assert.True(PrefData.IsUnLockedGameTheme(GameTheme.Christmas));
            Assert.Equal(GameTheme.Christmas, PrefData.GetUseGameTheme());
            Assert.NotNull(Kit.Find("ThemeShop/LockPanel/InUse"));
            Back();
            Assert.True(StartPage.christmasSnow.activeSelf);

            Play.Tap("SnakeStart");
            StandIn.Wait(1);
            Assert.True(UISceneManager.Instance.GetCurSceneObj().GetComponent<GameView>().christmasSnow.activeSelf);
            var blocks = GameObject.Find("ObjectRoot/BlockRoot").GetComponentsInChildren<Block>();
            // Only some of the blocks need the snow border, so one is enough.
            Assert.Contains(blocks, b => b.snowBorder.gameObject.activeSelf);
            Play.NoErrors();
        }

        [Fact]
        public void AThemeCostsItsPriceOnceAndTheShopPagesStopAtBothEnds()
        {
            // One coin short of the 300-coin Orange theme, so the tap below must fail, charge
            // nothing and show the price.
            BootWith(() => PrefData.AddCoins(299));
            OpenShop();
            Play.Tap("ThemeTab");
            var themes = Kit.Find("ThemeShop").GetComponent<ShopThemeManager>();
            StandIn.Wait(0.5f);
            Play.Tap("ThemeShop/Scroll/Content/Theme2");
            StandIn.Wait(0.6f);
            Assert.False(PrefData.IsUnLockedGameTheme(GameTheme.Orange));
            Assert.Equal(GameTheme.Base, PrefData.GetUseGameTheme());
            Assert.Equal(299, PrefData.GetCoins());
            Assert.Equal("300", Kit.Find("ThemeShop/LockPanel/Lock/Value").GetComponent<Text>().text);

            PrefData.AddCoins(1);
            // Tapping Orange, then Base, then Orange again charges 300 only once: the second tap
            // on an owned theme only switches to it.
            Play.Tap("ThemeShop/Scroll/Content/Theme2");
            Play.Tap("ThemeShop/Scroll/Content/Theme0");
            Play.Tap("ThemeShop/Scroll/Content/Theme2");
            Assert.Equal(0, PrefData.GetCoins());
            Assert.Equal(GameTheme.Orange, PrefData.GetUseGameTheme());

            // Six taps in each direction go past the last page, and the scroll position must stay
            // clamped at 1 and at 0.
            for (int i = 0; i < 6; i++) Play.Tap("ThemeShop/Right");
            StandIn.Wait(0.5f);
            Assert.Equal(1f, themes.scroll.horizontalNormalizedPosition, 3);
            for (int i = 0; i < 6; i++) Play.Tap("ThemeShop/Left");
            StandIn.Wait(0.5f);
            Assert.Equal(0f, themes.scroll.horizontalNormalizedPosition, 3);

            Back();
            Play.Tap("SnakeStart");
            StandIn.Wait(0.5f);
            var mask = Camera.main.transform.Find("Mask").GetComponent<SpriteRenderer>().color;
            // The game camera's mask takes the Orange theme's tint.
            Assert.Equal(new Color(1f, 80 / 255f, 55 / 255f, 1), mask);
            Play.NoErrors();
        }

        [Fact]
        public void StartPageWearsTheSavedThemeAndPreviewsTheCurrentSkin()
        {
            Play.Boot();
            Assert.False(StartPage.christmasSnow.activeSelf);
            Assert.False(StartPage.titleBorder.gameObject.activeSelf);
            // A fresh launch previews the default skin 0 on the start page.
            Assert.Equal(0, Kit.Find("StartView(Clone)/SkinItem").GetComponent<Skin>().SkinIndex);

            BootWith(() => { PrefData.BoughtSkin(9); PrefData.UpdateCurrentSkin(9); PrefData.SetUseGameTheme(GameTheme.Christmas); }, true);
            Assert.True(StartPage.christmasSnow.activeSelf);
            Assert.True(StartPage.titleBorder.gameObject.activeSelf);
            Assert.Equal("TitleName", StartPage.titleName.GetComponent<Image>().sprite.name);
            Assert.Equal("StartBn_Snake", StartPage.snakeStartBtn.GetComponent<Image>().sprite.name);
            var preview = Kit.Find("StartView(Clone)/SkinItem").GetComponent<Skin>();
            Assert.Equal(9, preview.SkinIndex);
            // The preview cannot be selected, so tapping it must leave no selected item.
            Assert.False(preview.canSelect);
            Play.Tap("StartView(Clone)/SkinItem");
            Assert.Null(UISceneManager.Instance.SelectedItem);
            Play.NoErrors();
        }

        [Fact]
        public void RestorePanelOpensAndCloses()
        {
            Play.Boot();
            Play.Tap("Restore");
            Assert.True(StartPage.restorePanel.gameObject.activeSelf);
            // Confirm is tapped only to check that it raises no error; the panel must still close
            // with Close.
            Play.Tap("RestorePanel/RestoreConfirm");
            Play.Tap("RestorePanel/Close");
            Assert.False(StartPage.restorePanel.gameObject.activeSelf);
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Play.NoErrors();
        }

        [Fact]
        public void RankButtonOnlyLogsAsTheCodeHasIt()
        {
            Play.Boot();
            var output = Console.Out;
            var log = new StringWriter();
            // Console output is captured to read the log line and is always restored in finally,
            // so later tests keep their output.
            Console.SetOut(log);
            try { Play.Tap("Rank"); }
            finally { Console.SetOut(output); }
            Assert.Contains("rank", log.ToString());
            Assert.Equal(UISceneManager.SceneName.StartView, Play.Page);
            Play.NoErrors();
        }

        static string Redeem(string code)
        {
            Kit.Find("GiftPanel/Input").GetComponent<InputField>().text = code;
            Play.Tap("GiftPanel/Confirm");
            // Returns the prompt text right after Confirm, before it resets (see the 1.1 s waits).
            return Kit.Find("GiftPanel/Prompt").GetComponent<Text>().text;
        }

        [Fact]
        public void RedeemCodeGrantsItsCoinsAndSkinOnce()
        {
            Play.Boot();
            Play.Tap("Gift");
            // The code grants 300 coins and skin 1, listed together in the reward text.
            Assert.Equal("恭喜，兑换成功", Redeem("ATCS12"));
            Assert.Equal(300, PrefData.GetCoins());
            Assert.False(PrefData.IsLockedSkin(1));
            Assert.Equal("恭喜，你获得\n300金币\n小蜜蜂皮肤", Kit.Find("GiftPanel/Reward/Text").GetComponent<Text>().text);
            Play.Tap("GiftPanel/Reward/Ok");
            Assert.Null(Kit.Find("GiftPanel/Reward"));

            // A different number in the same range counts as the same code, so it is refused and
            // no coins are added.
            Assert.Equal("你已经兑换过了！", Redeem("ATCS4999"));
            Assert.Equal(300, PrefData.GetCoins());
            StandIn.Wait(1.1f);
            // After about a second the prompt goes back to asking for a code.
            Assert.Equal("请在下方输入兑换码", Kit.Find("GiftPanel/Prompt").GetComponent<Text>().text);
            Play.Tap("GiftPanel/Cancel");
            Assert.Null(Kit.Find("GiftPanel"));
            Play.NoErrors();
        }

        [Fact]
        public void RedeemCodeFamiliesRangesAndWrongCodes()
        {
            Play.Boot();
            Play.Tap("Gift");
            // The second range of a family is its own grant; the 1..9999 families have one range.
            Assert.Equal("恭喜，兑换成功", Redeem("ATCS5001"));
            Assert.False(PrefData.IsLockedSkin(53));
            Assert.Equal("恭喜，兑换成功", Redeem("ATMLA9999"));
            Assert.False(PrefData.IsLockedSkin(43));
            Assert.Equal("恭喜，兑换成功", Redeem("BTZZX1"));
            Assert.False(PrefData.IsLockedSkin(44));
            // Three accepted codes at 300 coins each give 900.
            Assert.Equal(900, PrefData.GetCoins());
            // The 1 and 9999 ends of one family's range count as one grant.
            Assert.Equal("你已经兑换过了！", Redeem("ATMLA1"));

            // Covers empty input, an unknown prefix, a missing number, 0 and 10000 outside the
            // range, and a bad character in the prefix. Each waits 1.1 s so that the prompt has
            // reset first.
            foreach (var wrong in new[] { "", "HELLO12", "ATCS", "ATCS0", "ATCS10000", "SNACKE5001", "ATCSX1" })
            {
                StandIn.Wait(1.1f);
                Assert.Equal("兑换码错误！", Redeem(wrong));
            }
            Assert.Equal(900, PrefData.GetCoins());
            Play.NoErrors();
        }

        /// <summary>
        /// PlayerPrefs keys for the prize machine: draws made today, the coin-draw streak, and the
        /// cooldown end time.
        /// </summary>
        const string PlayCount = "NiuDanPlayCountInOneDay", CoinStreak = "NiuDanCoinTimes", CoolDown = "NiuDanCDTargetTime";

        static void Draw()
        {
            Play.Tap("NiuDan/Egg");
            Play.Tap("NiuDan/Panel/Play");
            // The 8-second wait covers the draw animation until the reward panel appears.
            StandIn.Wait(8);
            Assert.NotNull(Kit.Find("NiuDan/GetReward"));
        }

        [Fact]
        public void PrizeMachineDrawGivesCoinsOrASkinAfterTheAd()
        {
            Play.Boot();
            Assert.NotNull(Kit.Find("NiuDan/Egg"));
            Draw();
            var coin = Kit.Find("NiuDan/GetReward/Coin");
            if (coin != null)
            {
                // A fresh launch starts with 0 coins, so the balance is exactly the coin prize,
                // which must fall within 5 to 20.
                Assert.InRange(PrefData.GetCoins(), 5, 20);
                Assert.Equal("x" + PrefData.GetCoins(), Kit.Find("GetReward/Coin/NumText").GetComponent<Text>().text);
            }
            else
            {
                // A skin prize is unlocked and equipped at once, so the current skin is the prize.
                int skin = PrefData.GetCurrentSkin();
                Assert.False(PrefData.IsLockedSkin(skin));
                Assert.Equal(skin, Kit.Find("NiuDan/GetReward/Snake").GetComponent<NiuDanSkin>().SkinIndex);
            }
            Assert.Equal(1, PlayerPrefs.GetInt(PlayCount));
            Play.Tap("NiuDan/GetReward/Ok");
            Assert.Null(Kit.Find("NiuDan/GetReward"));
            Assert.Null(Kit.Find("NiuDan/Panel"));
            // Cooling down: the egg shows the time left and cannot be tapped.
            Assert.StartsWith("00:59:", Kit.Find("NiuDan/Egg/Timer").GetComponent<Text>().text);
            // StandIn.Tap reports whether the tap was taken; during cooldown it must not be.
            Assert.False(StandIn.Tap(Kit.Find("NiuDan/Egg")));
            Play.NoErrors();
        }

        [Fact]
        public void PrizeMachineGivesASkinAfterFiveCoinDrawsAndCoinsOnceEverySkinIsOwned()
        {
            // A streak of 5 coin draws makes the next draw a skin, which resets the streak to 0.
            BootWith(() => PlayerPrefs.SetInt(CoinStreak, 5));
            Draw();
            int skin = PrefData.GetCurrentSkin();
            Assert.NotEqual(0, skin);
            Assert.False(PrefData.IsLockedSkin(skin));
            Assert.Equal(skin, BallSnake.Instance.currentSkin.skinIndex);
            Assert.Equal(skin, Kit.Find("StartView(Clone)/SkinItem").GetComponent<Skin>().SkinIndex);
            // Every layout gives the body pieces a height of 60 (the blank art is 100 high).
            var body = Kit.Find("NiuDan/GetReward/Snake").GetComponent<NiuDanSkin>().Body;
            Assert.All(body.Skip(1), b => Assert.Equal(60, b.rectTransform.sizeDelta.y));
            Assert.Equal(0, PlayerPrefs.GetInt(CoinStreak));

            // With every skin owned, a streak of 5 still gives coins, and the skin stays at 0.
            BootWith(() => { PrefData.UnlockAllSkin(); PlayerPrefs.SetInt(CoinStreak, 5); });
            Draw();
            Assert.NotNull(Kit.Find("NiuDan/GetReward/Coin"));
            Assert.InRange(PrefData.GetCoins(), 5, 20);
            Assert.Equal(0, PrefData.GetCurrentSkin());
            Play.NoErrors();
        }

        [Fact]
        public void PrizeMachinePlaysFiveTimesADayAndNeedsAWatchedAd()
        {
            BootWith(() => PlayerPrefs.SetInt(PlayCount, 4));
            // Ads are made to fail only for these taps and reset in finally, so later tests get
            // ads again.
            TJSDKBase.AdsFail = true;
            try
            {
                Play.Tap("NiuDan/Egg");
                Play.Tap("NiuDan/Panel/Play");
            }
            finally { TJSDKBase.AdsFail = false; }
            Assert.NotNull(Kit.Find("NiuDan/NoAd"));
            // A failed ad shows NoAd and uses up no draw.
            Assert.Equal(4, PlayerPrefs.GetInt(PlayCount));
            Play.Tap("NiuDan/NoAd/Close");
            Play.Tap("NiuDan/Panel/Close");

            Draw();
            // The fifth draw of the day uses the last one, so the egg is removed.
            Assert.Equal(5, PlayerPrefs.GetInt(PlayCount));
            Play.Tap("NiuDan/GetReward/Ok");
            Assert.Null(Kit.Find("NiuDan/Egg"));

            // The same day after a restart: still used up. The next day: five again.
            BootWith(() => PlayerPrefs.SetString(CoolDown, "0"), true);
            Assert.Null(Kit.Find("NiuDan/Egg"));
            // Moving the saved draw date to yesterday resets the count, and the egg shows 5/5.
            BootWith(() => PlayerPrefs.SetString("NiuDanPlayDateKey", DateTime.Today.AddDays(-1).ToString("d")), true);
            Assert.NotNull(Kit.Find("NiuDan/Egg"));
            Assert.Equal("5/5", Kit.Find("NiuDan/Egg/Timer").GetComponent<Text>().text);
            Play.NoErrors();
        }
    }
}
