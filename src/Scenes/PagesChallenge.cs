// Editor stand-in (not game code): the challenge pages (ChanllengeView, ChanllengeStartView) and the challenge block item prefab.
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    public static partial class Pages
    {
        /// Challenge list with its pop-up. The pop-up and its ChallengePopUpManager live on this page:
        /// EndView and ChallengeManager switch to this page and open ChallengePopUpManager.Instance.popUp
        /// at once. Tappable: Back, List/Scroll/Content/ChallengeBlock(Clone) (50, in challenge order:
        /// opens that challenge's pop-up), PopUp/Window/{Start, Close}, NoAd/Close.
        static GameObject BuildChanllengeView()
        {
            var page = Page("ChanllengeView");
            var view = page.AddComponent<ChanllengeView>();
            // Back leaves challenge mode and restarts; the LeaveChallengesButton on it clears the same flags.
            Kit.Btn("Back", page, view.BackButtonClick).gameObject.AddComponent<LeaveChallengesButton>();

            var list = Node("List", page).AddComponent<ChanllengeButtons>();
            list.challengeBlockItem = ChallengeItem;
            list.scroll = Kit.Ui<ScrollRect>("Scroll", list.gameObject);
            list.itemParentTrans = Node("Content", list.scroll.gameObject).transform;

            var popUp = Node("PopUp", page).AddComponent<ChallengePopUp>();
            popUp.gameObject.AddComponent<ChallengePopUpManager>().popUp = popUp;
            popUp.popPopMask = Kit.Ui<Image>("Mask", popUp.gameObject).gameObject;
            popUp.popPopMask.SetActive(false);
            popUp.popPopWindow = Node("Window", popUp.gameObject, false);
            popUp.popUpTitle = Kit.Label("Title", popUp.popPopWindow);
            popUp.popUpContent = Kit.Label("Content", popUp.popPopWindow);
            // MenuButtons: each adds its OnClick to the Button on its own object.
            var start = Kit.Btn("Start", popUp.popPopWindow);
            start.gameObject.AddComponent<StartChallengePopUpButton>().popUp = popUp;
            popUp.startText = Kit.Label("Text", start.gameObject);
            var close = Kit.Btn("Close", popUp.popPopWindow);
            close.gameObject.AddComponent<CloseChallengePopUpButton>().popUp = popUp;
            popUp.closeText = Kit.Label("Text", close.gameObject);

            view.noAdGo = Node("NoAd", page, false);
            view.closeBtn = Kit.Btn("Close", view.noAdGo);
            return page;
        }

        /// One challenge in the list: its number and colour (ChallengeBlock), the tap that opens its
        /// pop-up (ChallengeButton) and the dimming once completed (ChallengeIconCompletion); all
        /// three read the item's sibling index as the challenge index.
        static GameObject BuildChallengeItem()
        {
            var item = Kit.Go("ChallengeBlock", null, true);
            var image = item.AddComponent<Image>();
            var block = item.AddComponent<ChallengeBlock>();
            block.colorImage = image;
            block.valueTextComponent = Kit.Label("Value", item);
            item.AddComponent<ChallengeButton>();
            item.AddComponent<ChallengeIconCompletion>().canvasGroup = image;
            return item;
        }

        /// Shown instead of StartView while a challenge is chosen. Tappable: Start.
        static GameObject BuildChanllengeStartView()
        {
            var page = Page("ChanllengeStartView");
            var view = page.AddComponent<ChanllengeStartView>();
            view.titleText = Kit.Label("Title", page);
            var start = Kit.Btn("Start", page, view.ClickStart);
            view.startText = Kit.Label("Text", start.gameObject);
            return page;
        }
    }
}
