/*
 * Sets up the start screen and routes its buttons. Start applies the Christmas theme's sprites
 * when that theme is in use, animates the remove-ad button and lights red dots on the shop and
 * challenge buttons. It also locks the ball mode until the best score reaches 150. Button handlers
 * send analytics events and hand navigation to UISceneManager. The shop dot compares coins with
 * the minimum locked-skin price that ShopItems stores.
 */
using DG.Tweening;
using GameFramework.SimpleGame;
using System.Collections;
using BelviNia.EvviTec.Ads;
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    public class StartView : MonoBehaviour
    {


        public Button startBtn;

        public Transform removeAdBtn;

        public Text removeAdText;

        public Text startText;

        public GameObject shopBtn, shopRedDot, chanllengeBtn, chanllengeRedDot;

        public Transform restorePanel;

        public Text restoreText, restoreBtnText;

        public Transform restoreBtn;

        public Transform snakeStartBtn, ballStartBtn;

        public Transform titleName, titleBorder;


        public GameObject christmasSnow, giftPanelGO, giftBtn;

        void Awake()
        {
            Localization();
        }


        /// <summary>
        /// Hides the remove-ad button and checks the ad location state every 0.1 s until it leaves
        /// UnInit. It then shows the button only when the state is Open.
        /// </summary>
        IEnumerator ChangeCheckAdloc()
        {
            removeAdBtn.gameObject.SetActive(false);
            while(TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.UnInit)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                removeAdBtn.gameObject.SetActive(true);
            }
            else
                removeAdBtn.gameObject.SetActive(false);
        }


        private void Localization()
        {
            removeAdText.text = ZHLocalization.GetString("key_001");
            restoreText.text = ZHLocalization.GetString("key_025");
            restoreBtnText.text = ZHLocalization.GetString("key_024");
        }


        // Use this for initialization
        void Start()
        {
            CheckTheme();
            ShowStartView();
            CheckBallStartButton();
        }

        private void CheckTheme()
        {
            if (PrefData.GetUseGameTheme() == GameTheme.Christmas)
            {
                // Sprites load from Resources under GameSprite/Christmas/, and SetNativeSize then
                // resizes each image to its new sprite.
                snakeStartBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/StartBn_Snake");
                titleName.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/TitleName");
                snakeStartBtn.GetComponent<Image>().SetNativeSize();
                titleName.GetComponent<Image>().SetNativeSize();
                christmasSnow.SetActive(true);
                titleBorder.gameObject.SetActive(true);
                titleBorder.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/TitleObj");

            }

        }
        private void CheckBallStartButton()
        {
            // Below a best score of 150 the ball button shows a lock, hides its label and is
            // tinted 0.7 grey. Its Button component is disabled, so it ignores clicks.
            if (ScoreManager.Instance.BestScore < 150)
            {
                ballStartBtn.Find("Text").GetComponent<Text>().enabled = false;
                ballStartBtn.Find("Lock").gameObject.SetActive(true);
                ballStartBtn.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
                ballStartBtn.GetComponent<Button>().enabled = false;
            }
        }
        private void ShowStartView()
        {
            if (PlayerPrefs.GetInt("Restore", 0) == 1)
                restoreBtn.gameObject.SetActive(false);

            // This is a relative move, so it adds to wherever the button starts. HideRestore later
            // moves it by (120, 120), which leaves it 15 units right of and above its start.
            removeAdBtn.DOBlendableLocalMoveBy(new Vector3(-105, -105, 0), 0.6f).SetEase(Ease.Linear).SetDelay(0.1f);

            // The red dot appears when the coins reach the stored minimum locked-skin price,
            // unless the UnlockAll preference is the string "true".
            if (PrefData.GetCoins() >= PrefData.GetPriceMin() && PlayerPrefs.GetString("UnlockAll") != "true")
            {
                shopRedDot.SetActive(true);
                shopRedDot.GetComponent<Animation>().Play();
                shopBtn.GetComponent<Animation>().Play();
            }
            else
                shopRedDot.SetActive(false);
            Debug.Log("CompletedAllLevel:" + PrefData.CheckAllLevelUnlock());
            // The challenge dot shows while CheckAllLevelUnlock reports false.
            if (!PrefData.CheckAllLevelUnlock())
            {
                chanllengeRedDot.SetActive(true);
                chanllengeRedDot.GetComponent<Animation>().Play();
                chanllengeBtn.GetComponent<Animation>().Play();
            }
            else
                chanllengeRedDot.SetActive(false);
        }

        public void StartSnakeButtonClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("KSYX");
            TJSDKBase.Instance.AnalyzeEvent("Start_the_game");
            // Records a level start for "level0" with Umeng analytics before the snake game
            // starts.
            Umeng.GA.StartLevel("level0");
            UISceneManager.Instance.CallStartSnake();
        }
        public void StartBallButtonClick()
        {
            UISceneManager.Instance.CallStartBall();
        }

        public void ShopButtonClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("SDTB");
            TJSDKBase.Instance.AnalyzeEvent("Shop");
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ShopView);
        }
        public void ChanllengeButtonClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("FKMS_TB");
            TJSDKBase.Instance.AnalyzeEvent("Challenge_model");

            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView);
        }

        public void RankButtonClick()
        {
            UISceneManager.Instance.ShowRank();
        }

        public void RestoreButtonClick()
        {
        }

        public void OpenRestore()
        {
            restorePanel.gameObject.SetActive(true);
        }

        public void CloseRestore()
        {
            restorePanel.gameObject.SetActive(false);
        }

        public void HideRestore()
        {
            // After a 0.3 s delay, shrinks the restore button to zero while the remove-ad button
            // moves 120 units right and up.
            restoreBtn.DOScale(0, 0.4f).SetDelay(0.3f);
            removeAdBtn.DOBlendableLocalMoveBy(new Vector3(120, 120, 0), 0.5f).SetEase(Ease.Linear).SetDelay(0.3f);
        }

        public void GiftPackageClick()
        {
            TJSDKBase.Instance.AnalyzeEvent("DHTB");
            TJSDKBase.Instance.AnalyzeEvent("Redeem_Code");
            giftPanelGO.SetActive(true);
        }
    }

}
