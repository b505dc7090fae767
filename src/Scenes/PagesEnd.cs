// Editor stand-in (not game code): the EndView page prefab (revive stages, results and skin carousel).
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    public static partial class Pages
    {
        /// End of a round. Tappable: Revive/Revive (ad, then pay revive), Revive/FinishGame,
        /// Continue/Continue (give up), Panel/{Restart, Home, Shop, Rank, Rate, RemoveAds, Share,
        /// WatchAd}, Skins/Scroll/Content/{UnlockAll, Skin...}, RatePanel/{RateNow, Close},
        /// SharePanel/{ShareNow, Close}, Prompt/Close.
        static GameObject BuildEndView()
        {
            var page = Page("EndView");
            var view = page.AddComponent<EndView>();
            view.shadow = Kit.Ui<Image>("Shadow", page);
            view.feihuaPanel = Node("FeiHua", page).transform;

            // Stage 1 and 2: revive with a 3-2-1-0 countdown.
            view.reviveObj = Node("Revive", page, false);
            view.reviveObj.AddComponent<CanvasGroup>();
            view.reviveTimesText = Kit.Label("Counter", view.reviveObj);
            Text label;
            // The out label returned with the Revive button is stored in both reviceText and
            // endRevive, so the two fields point at one Text and a write through either changes
            // the same caption.
            view.reviveBtn = Btn("Revive", view.reviveObj, view.ReviveClick, out label);
            view.reviveBtnObj = view.reviveBtn.gameObject;
            view.reviceText = label;
            view.endRevive = label;
            // FinishGame is switched off right after it is made, so at first only the Revive
            // button shows inside the revive stage.
            view.finshGameGo = Kit.Btn("FinishGame", view.reviveObj, view.FinshGameBtn).gameObject;
            view.finshGameGo.SetActive(false);
            view.continueObj = Node("Continue", page, false);
            // This works like Revive: the one Continue caption is kept in both continueText and
            // endContinue.
            view.continueBtn = Btn("Continue", view.continueObj, view.CoutinueClick, out label);
            view.continueText = label;
            view.endContinue = label;

            // Results.
            view.endResult = Node("Result", page, false).transform;
            // Coins groups the coin total and the two add labels under Result, so they are shown
            // and moved as one.
            view.coinTextGo = Node("Coins", view.endResult.gameObject);
            view.coinText = Kit.Label("CoinText", view.coinTextGo);
            view.coinAddAnim = Kit.Label("CoinAdd", view.coinTextGo);
            view.coinAddHint = Kit.Label("CoinAddHint", view.coinTextGo);
            view.endPanel = Node("Panel", page, false);
            // LabelOf gives Restart and Home a child Text and keeps only that caption. The buttons
            // themselves are reached only through their click handlers.
            view.endRestart = LabelOf(Kit.Btn("Restart", view.endPanel, view.Restart));
            view.endBack = LabelOf(Kit.Btn("Home", view.endPanel, view.Back));
            // Shop, Rank, Rate and RemoveAds are kept as Transforms, and Share and WatchAd as
            // GameObjects. The view's field types decide which form is stored.
            view.shop = Kit.Btn("Shop", view.endPanel, view.Shop).transform;
            view.rank = Kit.Btn("Rank", view.endPanel, view.Rank).transform;
            view.rate = Kit.Btn("Rate", view.endPanel, view.Rate).transform;
            view.removeAds = Kit.Btn("RemoveAds", view.endPanel, view.NoAds).transform;
            view.shareBtn = Kit.Btn("Share", view.endPanel, view.Share).gameObject;
            view.adWatchGo = Kit.Btn("WatchAd", view.endPanel, view.WatchAd).gameObject;

            // Skin carousel; inactive until the results show, so its first fill finds this EndView.
            view.skinsGo = Node("Skins", page, false);
            // ShowedList sits on Skins itself, so it is inactive along with Skins until the
            // results show.
            var list = view.skinsGo.AddComponent<ShowedList>();
            view.scroll = Kit.Ui<ScrollRect>("Scroll", view.skinsGo);
            var content = Node("Content", view.scroll.gameObject);
            // UnlockAll is created inside Content before any skin card is added, so it comes first
            // among Content's children.
            view.allUnlock = Kit.Btn("UnlockAll", content, view.UnlockAll).gameObject;
            view.endUnlockAll = Kit.Label("Text", view.allUnlock);
            view.endUnlockAllPrice = Kit.Label("Price", view.allUnlock);
            list.skinPrefab = SkinCard;
            list.skinParentTrans = content.transform;
            // One transform, Content, serves as both the parent that cards are added to and the
            // list's grid.
            list.uiGrid = content.transform;
            list.scrollRect = view.scroll;
            // The list is given the same Shop and UnlockAll objects the view already holds, not
            // copies.
            list.shopBtnGo = view.shop.gameObject;
            list.all = view.allUnlock;

            // Prompts; their buttons get their clicks from EndView.Awake.
            view.rateGo = Node("RatePanel", page, false);
            // RateNow and the panels' Close buttons are built with no click handler here.
            view.rateBtn = Kit.Btn("RateNow", view.rateGo);
            view.rateCloseBtn = Kit.Btn("Close", view.rateGo);
            view.sharePanelGo = Node("SharePanel", page, false);
            view.sharePanelBtn = Kit.Btn("ShareNow", view.sharePanelGo);
            view.shareCloseBtn = Kit.Btn("Close", view.sharePanelGo);
            view.promiObj = Node("Prompt", page, false);
            // view.closeBtn is the Prompt's Close. The RatePanel and SharePanel closes have fields
            // of their own.
            view.closeBtn = Kit.Btn("Close", view.promiObj);
            return page;
        }

        /// <summary>
        /// Adds a Text named Text under the button and returns it, so the caller can keep the
        /// button's caption.
        /// </summary>
        static Text LabelOf(Button button)
        {
            return Kit.Label("Text", button.gameObject);
        }
    }
}
