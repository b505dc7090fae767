// Editor stand-in (not game code): the ShopView page prefab (skin shop, coin packs, theme shop).
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    public static partial class Pages
    {
        /// Shop. Tappable: Back, SkinTab, ThemeTab, SkinShop/Scroll/Content/#N (cards, in SkinInfo
        /// order: select, buy, apply), WatchAd, Buttons/{Buy300, Buy800, Buy2000, UnlockAll}, NoAd/Close,
        /// ThemeShop/Scroll/Content/Theme0..Theme4 (buy or apply that theme), ThemeShop/{Left, Right}.
        static GameObject BuildShopView()
        {
            var page = Page("ShopView");
            var view = page.AddComponent<ShopView>();
            view.shopTitle = Kit.Label("Title", page);
            // titleText and shopTitle hold the same label, so text set through either field shows
            // in the one Title.
            view.titleText = view.shopTitle;
            view.coinText = Kit.Label("CoinText", page);
            Kit.Btn("Back", page, view.BackButtonClick);

            Text label;
            // The out variable label is overwritten by every Btn call. SkinTab's caption must be
            // stored in skinButtonText before the ThemeTab call replaces it.
            var skinTab = Btn("SkinTab", page, view.SkinButtonClick, out label);
            view.skinButtonImage = skinTab.GetComponent<Image>();
            view.skinButtonText = label;
            var themeTab = Btn("ThemeTab", page, view.ThemeButtonClick, out label);
            view.themeButtonImage = themeTab.GetComponent<Image>();
            view.themeButtonText = label;

            view.skinShopView = Node("SkinShop", page);
            var items = view.skinShopView.AddComponent<ShopItems>();
            // The skin shop builds its cards from the same SkinCard prefab that EndView's carousel
            // uses.
            items.skinPrefab = SkinCard;
            items.scroll = Kit.Ui<ScrollRect>("Scroll", view.skinShopView);
            items.skinParentTrans = Node("Content", items.scroll.gameObject).transform;

            view.watchAdGo = Kit.Btn("WatchAd", page, view.WatchAds).gameObject;
            view.watchAdAndDown = Kit.Label("Text", view.watchAdGo);
            view.watchAdPrice = Kit.Label("Price", view.watchAdGo);
            // Text, Price and Times are three separate labels on the one WatchAd button.
            view.Times = Kit.Label("Times", view.watchAdGo);

            // Moved down in place of WatchAd when ads are removed.
            view.buttonsGo = Node("Buttons", page);
            // buyItems has exactly three slots, 0 to 2, for Buy300, Buy800 and Buy2000; shopPrice0
            // to shopPrice2 follow the same indices.
            view.buyItems = new GameObject[3];
            // The handler is named by a string, with 300 as its int argument. If BuyCoin is
            // renamed or loses its single int parameter, a name lookup like PersistentIntCall's
            // fails when the button is clicked, not when the code compiles.
            view.buyItems[0] = IntBtn("Buy300", view.buttonsGo, view, "BuyCoin", 300).gameObject;
            view.shopPrice0 = Kit.Label("Price", view.buyItems[0]);
            view.buyItems[1] = IntBtn("Buy800", view.buttonsGo, view, "BuyCoin", 800).gameObject;
            view.shopPrice1 = Kit.Label("Price", view.buyItems[1]);
            view.buyItems[2] = IntBtn("Buy2000", view.buttonsGo, view, "BuyCoin", 2000).gameObject;
            view.shopPrice2 = Kit.Label("Price", view.buyItems[2]);
            // UnlockAll is a fourth button in Buttons but is not among the three entries of
            // buyItems.
            view.allUnlock = Kit.Btn("UnlockAll", view.buttonsGo, view.UnlockAll).gameObject;
            view.unlockAll = Kit.Label("Text", view.allUnlock);
            view.unlockAllPrice = Kit.Label("Price", view.allUnlock);

            view.image1 = Kit.Ui<Image>("Image1", page).gameObject;
            view.image2 = Kit.Ui<Image>("Image2", page).gameObject;
            view.image3 = Kit.Ui<Image>("Image3", page).gameObject;

            // The theme shop's root is stored as themeShopView, the partner of skinShopView for
            // the two tabs.
            view.themeShopView = BuildThemeShop(page);

            view.noAdGo = Node("NoAd", page);
            view.closeNoAdBtn = Kit.Btn("Close", view.noAdGo);
            return page;
        }

        /// Five theme pages in page order Base, Christmas, Orange, LightBlue, DarkBlue (the GameTheme
        /// values), and the panel that shows "in use" or the price of the centred page.
        static GameObject BuildThemeShop(GameObject page)
        {
            var shop = Node("ThemeShop", page, false);
            var themes = shop.AddComponent<ShopThemeManager>();
            themes.scroll = Kit.Ui<ScrollRect>("Scroll", shop);
            var content = Node("Content", themes.scroll.gameObject);
            // Both arrays have five slots, one per theme. skinUnlockArr starts with every entry
            // false, as any new bool array does.
            themes.skinBgImageArr = new Image[5];
            themes.skinUnlockArr = new bool[5];
            // Each button passes its loop index, so Theme3 calls ThemeButtonClick(3) and fills
            // skinBgImageArr[3]. Page i and slot i therefore always name the same theme.
            for (int i = 0; i < themes.skinBgImageArr.Length; i++)
                themes.skinBgImageArr[i] = IntBtn("Theme" + i, content, themes, "ThemeButtonClick", i).GetComponent<Image>();

            // InUse and Lock are two CanvasGroups under LockPanel, each with a Value label;
            // neither is kept in a field here.
            themes.lockPanel = Kit.Ui<CanvasGroup>("LockPanel", shop);
            var inUse = Kit.Ui<CanvasGroup>("InUse", themes.lockPanel.gameObject).gameObject;
            Kit.Label("Value", inUse);
            var locked = Kit.Ui<CanvasGroup>("Lock", themes.lockPanel.gameObject).gameObject;
            Kit.Label("Value", locked);

            // Left passes -1 and Right passes 1 to ScrollMove; the sign gives the direction.
            IntBtn("Left", shop, themes, "ScrollMove", -1);
            IntBtn("Right", shop, themes, "ScrollMove", 1);
            return shop;
        }
    }
}
