// Editor stand-in (not game code): the StartView page prefab with its redeem-code panel, skin preview and prize machine.
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    public static partial class Pages
    {
        /// Start screen. Tappable: SnakeStart, BallStart, Shop, Challenge, Rank, RemoveAds, Restore,
        /// RestorePanel/{RestoreConfirm, Close}, Gift, GiftPanel/{Input, Confirm, Cancel, Reward/Ok},
        /// NiuDan/Egg, NiuDan/Panel/{Play, Close}, NiuDan/GetReward/Ok, NiuDan/NoAd/Close.
        static GameObject BuildStartView()
        {
            var page = Page("StartView");
            var view = page.AddComponent<StartView>();

            view.titleName = Kit.Ui<Image>("Title", page).transform;
            view.titleBorder = Kit.Ui<Image>("TitleBorder", page).transform;
            // TitleBorder is hidden when it is built.
            view.titleBorder.gameObject.SetActive(false);
            view.christmasSnow = Node("Snow", page, false);

            Text label;
            // startBtn and snakeStartBtn refer to the same button, kept once as a Button and once
            // as a Transform.
            view.startBtn = Btn("SnakeStart", page, view.StartSnakeButtonClick, out label);
            view.snakeStartBtn = view.startBtn.transform;
            view.startText = label;

            // Locked until best score 150: StartView hides "Text", shows "Lock" and disables the Button.
            var ball = Btn("BallStart", page, view.StartBallButtonClick, out label);
            // Lock is hidden when it is built, so the ball mode looks unlocked until StartView
            // applies the score rule. The out label from this call is not stored.
            Kit.Ui<Image>("Lock", ball.gameObject).gameObject.SetActive(false);
            view.ballStartBtn = ball.transform;

            view.shopBtn = Kit.Btn("Shop", page, view.ShopButtonClick).gameObject;
            // Shop and Challenge each get a red dot of their own, stored per button.
            view.shopRedDot = RedDot(view.shopBtn);
            view.chanllengeBtn = Kit.Btn("Challenge", page, view.ChanllengeButtonClick).gameObject;
            view.chanllengeRedDot = RedDot(view.chanllengeBtn);
            Kit.Btn("Rank", page, view.RankButtonClick);

            var removeAds = Kit.Ui<Image>("RemoveAds", page).gameObject;
            var noAd = removeAds.AddComponent<NoAdButton>();
            // RemoveAds is assembled by hand from an Image and a Button. Its click goes straight
            // to NoAdButton.NoAd, not to StartView.
            removeAds.AddComponent<Button>().onClick.AddListener(noAd.NoAd);
            view.removeAdBtn = removeAds.transform;
            view.removeAdText = Kit.Label("Text", removeAds);

            // The restore flow is split across three handlers: OpenRestore on the start screen,
            // and RestoreButtonClick and CloseRestore inside the hidden RestorePanel.
            var restore = Btn("Restore", page, view.OpenRestore, out label);
            view.restoreBtn = restore.transform;
            view.restoreBtnText = label;
            var restorePanel = Node("RestorePanel", page, false);
            view.restorePanel = restorePanel.transform;
            view.restoreText = Kit.Label("Text", restorePanel);
            Kit.Btn("RestoreConfirm", restorePanel, view.RestoreButtonClick);
            Kit.Btn("Close", restorePanel, view.CloseRestore);

            view.giftBtn = Kit.Btn("Gift", page, view.GiftPackageClick).gameObject;
            // BuildGiftPanel makes the panel, and its root is kept as giftPanelGO. The Gift
            // button's handler, GiftPackageClick, is on StartView.
            view.giftPanelGO = BuildGiftPanel(page);

            // The current skin, shaking; NiuDanManager re-dresses this sibling when it gives a skin.
            var preview = BuildSkinCard("SkinItem", page.transform);
            // StartSkinShow is pointed at the Skin on the same card. GetComponent returns null
            // here if BuildSkinCard adds no Skin.
            preview.AddComponent<StartSkinShow>().skin = preview.GetComponent<Skin>();
            BuildNiuDan(page);
            return page;
        }

        static GameObject RedDot(GameObject button)
        {
            // Both the button and its new RedDot child get an Animation of their own.
            button.AddComponent<Animation>();
            var dot = Kit.Ui<Image>("RedDot", button).gameObject;
            dot.AddComponent<Animation>();
            // The dot starts hidden and stays off until something sets it active.
            dot.SetActive(false);
            return dot;
        }

        /// Redeem-code panel (兑换码), opened by the Gift button.
        static GameObject BuildGiftPanel(GameObject page)
        {
            var panel = Node("GiftPanel", page, false);
            // GiftPackage sits on the panel itself and holds its prompt, input field and reward
            // parts.
            var gift = panel.AddComponent<GiftPackage>();
            gift.promptText = Kit.Label("Prompt", panel);
            gift.inputField = Kit.Ui<InputField>("Input", panel);
            Kit.Btn("Confirm", panel, gift.CheckPassword);
            Kit.Btn("Cancel", panel, gift.CancelClick);
            // Reward is a hidden panel nested inside GiftPanel. Its Ok button calls IncentOk.
            gift.incentPanel = Node("Reward", panel, false);
            gift.infiText = Kit.Label("Text", gift.incentPanel);
            Kit.Btn("Ok", gift.incentPanel, gift.IncentOk);
            return panel;
        }

        /// Prize machine (扭蛋): the egg button (shown by NiuDanManager unless ads are removed), the
        /// machine panel with its lever and balls, the reward panel and the no-ad notice.
        static void BuildNiuDan(GameObject page)
        {
            var root = Node("NiuDan", page);
            var niuDan = root.AddComponent<NiuDanManager>();

            niuDan.eggButton = Kit.Btn("Egg", root, niuDan.OpenPanelButton);
            // eggButton and eggButtonObj are the same button, kept once as a Button and once as a
            // GameObject.
            niuDan.eggButtonObj = niuDan.eggButton.gameObject;
            niuDan.eggButtonObj.SetActive(false);
            Kit.Ui<Image>("Image", niuDan.eggButtonObj);
            niuDan.niudanText = Kit.Label("Text", niuDan.eggButtonObj);
            niuDan.playTimerText = Kit.Label("Timer", niuDan.eggButtonObj);

            var panel = Node("Panel", root, false);
            niuDan.NiuDanPanel = panel;
            niuDan.niudanjiText = Kit.Label("Title", panel);
            niuDan.yaoGan = Kit.Ui<Image>("Lever", panel).transform;
            var balls = Node("Balls", panel);
            niuDan.rigidbody2Ds = new Rigidbody2D[5];
            for (int i = 0; i < niuDan.rigidbody2Ds.Length; i++)
            {
                var b = Kit.Ui<Image>("Ball" + i, balls);
                // x = -120 + 60 * i places the five balls at -120, -60, 0, 60 and 120, a row
                // centred on Balls.
                b.transform.localPosition = new Vector3(-120 + 60 * i, 0, 0);
                // Each ball's Rigidbody2D is stored at the same index as the ball's name, so Ball2
                // goes into rigidbody2Ds[2].
                niuDan.rigidbody2Ds[i] = b.gameObject.AddComponent<Rigidbody2D>();
            }
            Text label;
            niuDan.startPlayButton = Btn("Play", panel, niuDan.StartButtonClick, out label);
            niuDan.startButtonText = label;
            // Doing starts hidden and, unlike Play, has no click handler.
            niuDan.doingButton = Kit.Btn("Doing", panel).gameObject;
            niuDan.doingButton.SetActive(false);
            niuDan.doingButtonText = Kit.Label("Text", niuDan.doingButton);
            Kit.Btn("Close", panel, niuDan.ClosePanelButton);

            var reward = Node("GetReward", root, false);
            niuDan.getRewardPanel = reward.transform;
            Kit.Ui<Image>("Light", reward);
            // The Coin image carries a NumText label; neither is kept in a field here.
            Kit.Label("NumText", Kit.Ui<Image>("Coin", reward).gameObject);
            NiuDanSnake("Snake", reward);
            Kit.Btn("Ok", reward, niuDan.CloseGetRewardPanel);

            niuDan.noAdGo = Node("NoAd", root, false);
            // The NoAd notice and its Close button are stored on NiuDanManager, separate from the
            // shop's and the challenge page's NoAd notices.
            niuDan.closeNoAdBtn = Kit.Btn("Close", niuDan.noAdGo);
        }
    }
}
