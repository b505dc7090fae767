// Editor stand-in (not game code): the page prefabs under Resources/Scenes and the prefabs they hold, as the editor would have saved them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SnakeBalls.Scenes
{
    /// <summary>
    /// Every page UISceneManager loads ("Scenes/" + SceneName), each a UI tree under one root with
    /// its page script, the children and components the scripts look up, and its buttons wired to
    /// the page's handlers. Buttons are named after what they do so that the host can tap them by
    /// path under the page (e.g. "StartView/SnakeStart").
    /// </summary>
    public static partial class Pages
    {
        /// Prefabs that page fields point at; built once per process as assets.
        public static Skin SkinCard;
        public static ChallengeBlock ChallengeItem;
        public static GameObject ChallengeChecker;

        public static void Register()
        {
            SkinCard = StandIn.BuildPrefab(() => BuildSkinCard("Skin", null)).GetComponent<Skin>();
            ChallengeItem = StandIn.BuildPrefab(BuildChallengeItem).GetComponent<ChallengeBlock>();
            ChallengeChecker = StandIn.BuildPrefab(BuildChallengeChecker);

            StandIn.RegisterPrefab("Scenes/StartView", BuildStartView);
            StandIn.RegisterPrefab("Scenes/GameView", BuildGameView);
            StandIn.RegisterPrefab("Scenes/GameView2", BuildGameView2);
            StandIn.RegisterPrefab("Scenes/EndView", BuildEndView);
            StandIn.RegisterPrefab("Scenes/ShopView", BuildShopView);
            StandIn.RegisterPrefab("Scenes/ChanllengeView", BuildChanllengeView);
            StandIn.RegisterPrefab("Scenes/ChanllengeStartView", BuildChanllengeStartView);
            StandIn.RegisterPrefab("Scenes/PromitView", BuildPromitView);
        }

        /// A page root: a UI object with the CanvasGroup that the page fades tween.
        static GameObject Page(string name)
        {
            var page = Kit.Go(name, null, true);
            page.AddComponent<CanvasGroup>();
            return page;
        }

        /// A UI child, active or not as the prefab saves it.
        static GameObject Node(string name, GameObject parent, bool active = true)
        {
            var go = Kit.Go(name, parent.transform, true);
            go.SetActive(active);
            return go;
        }

        /// A button with a Text child named "Text" (its label).
        static Button Btn(string name, GameObject parent, UnityAction onClick, out Text label)
        {
            var b = Kit.Btn(name, parent, onClick);
            label = Kit.Label("Text", b.gameObject);
            return b;
        }

        /// A button whose persistent call passes an int (BuyCoin(300), ThemeButtonClick(2), ScrollMove(-1)).
        static Button IntBtn(string name, GameObject parent, Component target, string method, int argument)
        {
            var call = Kit.Go(name, parent.transform, true).AddComponent<PersistentIntCall>();
            call.target = target;
            call.method = method;
            call.argument = argument;
            call.gameObject.AddComponent<Image>();
            var b = call.gameObject.AddComponent<Button>();
            b.onClick.AddListener(call.Call);
            return b;
        }

        /// Ball mode has no page script in the project: its page is a CanvasGroup and a way home.
        static GameObject BuildGameView2()
        {
            var page = Page("GameView2");
            Kit.Btn("Back", page, BackToHome);
            return page;
        }

        /// The ball page has no script of its own to hold a handler; a prefab cannot point at the
        /// scene's UISceneManager, so the call goes through its Instance when tapped.
        static void BackToHome()
        {
            UISceneManager.Instance.BackToHome();
        }

        /// The message page over the others. Tappable: Toast/Ok, Hint/Yes, Hint/No.
        static GameObject BuildPromitView()
        {
            var page = Page("PromitView");
            var view = page.AddComponent<PromitView>();
            view.ToastObj = Node("Toast", page, false);
            view.ToastText = Kit.Label("Text", view.ToastObj);
            Kit.Btn("Ok", view.ToastObj, view.ClickOk);
            view.HintObj = Node("Hint", page, false);
            view.HintText = Kit.Label("Text", view.HintObj);
            Text label;
            Btn("Yes", view.HintObj, view.ClickYes, out label);
            view.YesBtnText = label;
            Btn("No", view.HintObj, view.ClickNo, out label);
            view.NoBtnText = label;
            Node("deficeCoin", page);
            view.dicfeCoin2 = Node("deficeCoin2", page);
            return page;
        }

        /// A skin card (shop list, end-screen carousel, start preview, prize-machine slot): five
        /// body images (head first) and the layout offsets Skin.LoadSprite reads for every kind.
        static GameObject BuildSkinCard(string name, Transform parent)
        {
            var card = Kit.Go(name, parent, true);
            card.AddComponent<Image>();
            var skin = card.AddComponent<Skin>();
            skin.Board = Kit.Ui<Image>("Board", card).gameObject;
            skin.Board.SetActive(false);
            skin.Body = Body(card);
            skin.nameBg = Kit.Ui<Image>("NameBg", card).gameObject;
            skin.SkinPriceText = Kit.Label("Price", card);
            skin.LockImg = Kit.Ui<Image>("Lock", card).gameObject;
            skin.BigHeadDelta = BigHeadDelta;
            skin.HBdyPosition = HBdyPosition;
            skin.NormalHeadDelta = NormalHeadDelta;
            skin.NBdyPosition = NBdyPosition;
            skin.NormalSizeDelta = new Vector2(60, 60);
            skin.FirstPosition = new Vector3(0, 70, 0);
            skin.BodySpacing = 35;
            return card;
        }

        /// The prize machine's skin preview: the same five images and offsets as a card.
        static NiuDanSkin NiuDanSnake(string name, GameObject parent)
        {
            var go = Kit.Go(name, parent.transform, true);
            var skin = go.AddComponent<NiuDanSkin>();
            skin.Body = Body(go);
            skin.BigHeadDelta = BigHeadDelta;
            skin.HBdyPosition = HBdyPosition;
            skin.NormalHeadDelta = NormalHeadDelta;
            skin.NBdyPosition = NBdyPosition;
            skin.NormalSizeDelta = new Vector2(60, 60);
            skin.FirstPosition = new Vector3(0, 70, 0);
            skin.BodySpacing = 35;
            return skin;
        }

        static Image[] Body(GameObject parent)
        {
            var body = new Image[5];
            body[0] = Kit.Ui<Image>("Head", parent);
            for (int i = 1; i < body.Length; i++)
                body[i] = Kit.Ui<Image>("Body" + i, parent);
            return body;
        }

        // Head then four body pieces going down the card (UI units).
        static readonly Vector2[] BigHeadDelta = { new Vector2(90, 90), new Vector2(60, 60) };
        static readonly Vector3[] HBdyPosition = { new Vector3(0, 75, 0), new Vector3(0, 25, 0), new Vector3(0, -10, 0), new Vector3(0, -45, 0), new Vector3(0, -80, 0) };
        static readonly Vector2[] NormalHeadDelta = { new Vector2(70, 70), new Vector2(60, 60) };
        static readonly Vector3[] NBdyPosition = { new Vector3(0, 70, 0), new Vector3(0, 30, 0), new Vector3(0, -5, 0), new Vector3(0, -40, 0), new Vector3(0, -75, 0) };
    }
}
