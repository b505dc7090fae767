/*
 * Drives the in-game HUD. While enabled it listens for score changes, it adds up play time outside
 * challenge mode, and it applies the saved theme's colours and coin sprite. Awake wires a
 * close-banner button that starts an ad-removal purchase, and OnEnable shows a banner and reveals
 * that button once the banner call reports success. In challenge mode, Start creates a checker
 * prefab, attaches the goal component that matches the current goal type, and hands that goal to
 * both the progression counter and the completion checker. It then adjusts the snake, spawn and
 * speed settings for that type and starts the challenge.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework.SimpleGame;
using System;
using UnityEngine.EventSystems;
using BelviNia.EvviTec.Ads;
using DG.Tweening;

namespace SnakeBalls
{
    public class GameView : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the most recently woken GameView is the one other scripts reach.
        /// </summary>
        public static GameView Instance;

        public GameObject coinObj;
        public Text coinText;
        public Text ScoreText;

        public Text chanllengeHintText;

        public GameObject checkerPre;

        //复活标签
        public bool hasRevive;

        public bool hasPayRevive;

        public GameObject christmasSnow;

        //记录游戏耗时
        float gameTime;

        public GameObject pauseGo;
        public GameObject pauseBtn;  //暂停按钮

        public GameObject soundGo;
        /// <summary>
        /// Background music source found through the "sound" tag in Awake; SoundCon enables and
        /// disables it.
        /// </summary>
        private AudioSource bgAud;

        public GameObject closeBanBtn;

        void Awake()
        {
            Instance = this;
            // Needs an object tagged "sound" that carries an AudioSource to exist in the scene
            // before this view wakes.
            bgAud = GameObject.FindGameObjectWithTag("sound").GetComponent<AudioSource>();

            // Stays hidden until the banner callback in OnEnable reports that a banner was shown.
            closeBanBtn.SetActive(false);

            // Only the exact stored value "close" hides the sound icon; any other stored value,
            // and no stored value at all, counts as sound on.
            if(PlayerPrefs.GetString("AudioState") == "close")
            {
                soundGo.SetActive(false);
            }
            else
            {
                soundGo.SetActive(true);
            }

            // The banner is closed before the purchase request, so it stays closed even when the
            // purchase callback reports failure. On success the ad removal is saved and the SDK is
            // told to stop ads.
            closeBanBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                closeBanBtn.SetActive(false);
                TJSDKBase.Instance.CloseBanner();
                string payinfo = "6元去除广告";
                TJSDKBase.Instance.PayAndroid("6", "去除广告", payinfo, (bool b) =>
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
                });
               
            });
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable stops the static event from calling
            // into a disabled or destroyed view.
            ScoreManager.onScoreChange += OnScoreChange;

            // A banner is requested only when one is ready and ad removal has not been bought; the
            // close button appears only if the callback reports true.
            if (TJSDKBase.Instance.IsBannerReady() && !PrefData.IsNoAD())
            {
                TJSDKBase.Instance.ShowBanner(new System.Action<bool>((bool b) =>
                {
                    if (b)
                    {
                        closeBanBtn.SetActive(true);
                        // Moving it to last sibling makes it draw above the other UI elements
                        // under the same parent.
                        closeBanBtn.transform.SetAsLastSibling();
                        TJSDKBase.Instance.AnalyzeEvent("PTMS_HF_TB_DJ");
                    }
                }));
            }
        }

        void OnDisable()
        {
            ScoreManager.onScoreChange -= OnScoreChange;
        }

        void OnDestroy()
        {
            // Closes the banner whenever this HUD is destroyed, so the banner does not outlive the
            // game view.
            TJSDKBase.Instance.CloseBanner();
        }

        void Update()
        {
            // Time accumulates only in normal mode and uses scaled deltaTime, so any change to
            // Time.timeScale also scales the recorded play time.
            if (!ChallengeManager.CustomChallengeModel)
            {
                gameTime += Time.deltaTime;

            }
        }

        public float GetGameTime()
        {
            return gameTime;
        }

        public void SetGameTime()
        {
            // Saves the run time only when it beats the stored record. With no record saved,
            // GetFloat returns 0, so any positive time is saved; for example, with a record of
            // 42.5, a run of 50.1 is saved and a run of 30 is not.
            if(gameTime > GetGameTimeRecord())
            {
                PlayerPrefs.SetFloat("GameTimeRecord", gameTime);
            }
        }

        public float GetGameTimeRecord()
        {
            return PlayerPrefs.GetFloat("GameTimeRecord");
        }

        void OnScoreChange()
        {
            // In challenge mode the score label is left untouched, because Start hides it there.
            if (!ChallengeManager.CustomChallengeModel)
                ScoreText.text = ScoreManager.Instance.Score.ToString();
        }

        void InitTheme()
        {
            // Only the Christmas theme enables snow; every other theme turns it off, so switching
            // themes never leaves snow on.
            if (PrefData.GetUseGameTheme() == GameTheme.Christmas)
            {
                christmasSnow.SetActive(true);
            }
            else
            {
                christmasSnow.SetActive(false);
            }

            // LightBlue gets its own coin sprite and black text; every other theme falls back to
            // the Base sprite and white text.
            if (PrefData.GetUseGameTheme() == GameTheme.LightBlue)
            {
                (coinObj.transform.Find("CoinImage")).GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.LightBlue.ToString() + "/game_coin");
                coinText.color = Color.black;
                ScoreText.color = Color.black;
            }
            else
            {
                (coinObj.transform.Find("CoinImage")).GetComponent<Image>().sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Base.ToString() + "/game_coin");
                coinText.color = Color.white;
                ScoreText.color = Color.white;
            }
            //此段代码决定了main camera 的背景颜色
            Color color = new Color(30 / 255.0f, 30 / 255.0f, 30 / 255.0f, 1);
            // Each channel is divided by 255 to map 0–255 values into Unity's 0–1 range, for
            // example 30/255 ≈ 0.118. The dark grey default is used for every theme not listed.
            if (PrefData.GetUseGameTheme() == GameTheme.LightBlue)
            {
                color = new Color(8 / 255.0f, 234 / 255.0f, 255 / 255.0f, 1);
            }
            else if (PrefData.GetUseGameTheme() == GameTheme.Orange)
            {
                color = new Color(255 / 255.0f, 80 / 255.0f, 55 / 255.0f, 1);
            }
            else if (PrefData.GetUseGameTheme() == GameTheme.DarkBlue)
            {
                color = new Color(12 / 255.0f, 61 / 255.0f, 115 / 255.0f, 1);
            }

            // The colour goes to a SpriteRenderer on a child named Mask under the main camera, so
            // the scene needs a camera tagged MainCamera with that child.
            Camera.main.transform.Find("Mask").GetComponent<SpriteRenderer>().color = color;


        }

        void Start()
        {
            // The theme is applied first, so the HUD and mask colours are set in both normal and
            // challenge mode.
            InitTheme();

            coinText.text = PrefData.GetCoins().ToString();

            // Challenge mode hides both the coin counter and the score label; normal mode shows
            // the coin counter and leaves the score as it is.
            if (ChallengeManager.CustomChallengeModel)
            {
                coinObj.SetActive(false);
                this.ScoreText.gameObject.SetActive(false);
            }
            else
            {
                coinObj.SetActive(true);
            }

            if (ChallengeManager.CustomChallengeModel)
            {
                // The prefab is parented under this view and must contain children named TypeModel
                // and the two SkinItemApplicator objects looked up below.
                GameObject challengeChecker = Instantiate(checkerPre, this.transform) as GameObject;

                GameObject typeModel = challengeChecker.transform.Find("TypeModel").gameObject;
                SkinItemApplicator_ChallengeProgressionCounter progressionCounter = challengeChecker.transform.Find("SkinItemApplicator_ChallengeProgressionCounter").GetComponent<SkinItemApplicator_ChallengeProgressionCounter>();
                SkinItemApplicator_ChallengeCompletionChecker completionChecker = challengeChecker.transform.Find("SkinItemApplicator_ChallengeCompletionChecker").GetComponent<SkinItemApplicator_ChallengeCompletionChecker>();

                // Each branch adds one goal component to TypeModel, reads its targets from
                // curChallengeGoalData.data by position, and gives the same goal instance to both
                // the counter and the checker. Which slot means what depends on the goal type. The
                // float values are cast to int by truncation, so data [20, 5.9] gives blockCount
                // 20 and blockValue 5.
                if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.BreakBlock)
                {
                    SkinItem_ChallengeGoal_BreakBlock goal = (SkinItem_ChallengeGoal_BreakBlock)typeModel.AddComponent<SkinItem_ChallengeGoal_BreakBlock>();
                    goal.blockCount = (int)ChallengeManager.curChallengeGoalData.data[0];
                    goal.blockValue = (int)ChallengeManager.curChallengeGoalData.data[1];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.SnakeLength)
                {
                    SkinItem_ChallengeGoal_SnakeLength goal = (SkinItem_ChallengeGoal_SnakeLength)typeModel.AddComponent<SkinItem_ChallengeGoal_SnakeLength>();
                    goal.snakeLength = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.Score)
                {
                    SkinItem_ChallengeGoal_Score goal = (SkinItem_ChallengeGoal_Score)typeModel.AddComponent<SkinItem_ChallengeGoal_Score>();
                    goal.score = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.SurviveDuringXTime)
                {
                    SkinItem_ChallengeGoal_SurviveDuringXTime goal = (SkinItem_ChallengeGoal_SurviveDuringXTime)typeModel.AddComponent<SkinItem_ChallengeGoal_SurviveDuringXTime>();
                    goal.time = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    // Here data[1] sets the starting ball count before the snake is relaunched.
                    // Item spawning is then disabled and existing items cleared.
                    BallSnake.Instance.StartBallCount = (int)ChallengeManager.curChallengeGoalData.data[1];
                    BallSnake.Instance.LaunchSnake(BallSnake.Instance.transform.position);
                    SpawnManager.Instance.disableBallItem = true;
                    BallItemFactory.Instance.RealClear();
                    SpawnManager.Instance.forbidBarrageHole = false;
                    // data[2] is added to the current initial speed; for example, a base of 5 and
                    // data[2] of 1.5 give 6.5.
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[2]);

                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.DieQuick)
                {
                    SkinItem_ChallengeGoal_DieQuick goal = (SkinItem_ChallengeGoal_DieQuick)typeModel.AddComponent<SkinItem_ChallengeGoal_DieQuick>();
                    goal.time = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    BallSnake.Instance.StartBallCount = (int)ChallengeManager.curChallengeGoalData.data[1];
                    BallSnake.Instance.LaunchSnake(BallSnake.Instance.transform.position);
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[2]);
                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.ScoreXInYTime)
                {
                    SkinItem_ChallengeGoal_ScoreXInYTime goal = (SkinItem_ChallengeGoal_ScoreXInYTime)typeModel.AddComponent<SkinItem_ChallengeGoal_ScoreXInYTime>();
                    goal.time = (int)ChallengeManager.curChallengeGoalData.data[0];
                    goal.score = (int)ChallengeManager.curChallengeGoalData.data[1];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    // This goal sets Invincible on the movement manager and turns off item spawns,
                    // with data[2] as the speed bonus.
                    BallMovementManager.Instance.Invincible = true;
                    SpawnManager.Instance.disableBallItem = true;
                    BallItemFactory.Instance.RealClear();
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[2]);  
                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.GoTheDistance)
                {
                    SkinItem_ChallengeGoal_GoTheDistance goal = (SkinItem_ChallengeGoal_GoTheDistance)typeModel.AddComponent<SkinItem_ChallengeGoal_GoTheDistance>();
                    goal.distance = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    // GoTheDistance always starts with one ball and takes its speed bonus from
                    // data[1], not data[2].
                    BallSnake.Instance.StartBallCount = 1;
                    BallSnake.Instance.LaunchSnake(BallSnake.Instance.transform.position);
                    SpawnManager.Instance.disableBallItem = true;
                    BallItemFactory.Instance.RealClear();
                    SpawnManager.Instance.forbidBarrageHole = false;
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[1]);

                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.BestScore)
                {
                    // BestScore reuses the Score goal component, with data[0] as the target score
                    // and data[1] as the speed bonus.
                    SkinItem_ChallengeGoal_Score goal = (SkinItem_ChallengeGoal_Score)typeModel.AddComponent<SkinItem_ChallengeGoal_Score>();
                    goal.score = (int)ChallengeManager.curChallengeGoalData.data[0];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[1]);

                }
                else if (ChallengeManager.curChallengeGoalData.goalType == ChanllengeGoalData.GoalType.TravelXInYTime)
                {
                    SkinItem_ChallengeGoal_TravelXInYTime goal = (SkinItem_ChallengeGoal_TravelXInYTime)typeModel.AddComponent<SkinItem_ChallengeGoal_TravelXInYTime>();
                    goal.time = (int)ChallengeManager.curChallengeGoalData.data[0];
                    goal.distance = (int)ChallengeManager.curChallengeGoalData.data[1];
                    progressionCounter.goal = goal;
                    completionChecker.goal = goal;
                    BallMovementManager.Instance.SetInitialSpeed(BallMovementManager.Instance.GetInitialSpeed() + ChallengeManager.curChallengeGoalData.data[2]);
                }
                // Called after the goal has been wired to both components, so the challenge starts
                // with its counter and checker already set.
                ChallengeManager.Instance.OnChallengeStart();
            }

        }

        public void ShowChanllengeSuccess(bool success)
        {
            // Picks the success or failure text by localization key and plays an elastic scale
            // from 0.7 to 1 over 1.5 seconds. Setting the scale back first restarts the effect on
            // every call.
            chanllengeHintText.text = success ? ZHLocalization.GetString("key_020") : ZHLocalization.GetString("key_023");

            chanllengeHintText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            chanllengeHintText.transform.DOScale(1.0f, 1.5f).SetEase(Ease.OutElastic);
        }



        //暂停
        public void ShowPause()
        {
            GameFramework.Game.Instance.PauseGame();
            // The panel's visibility mirrors IsPause as read after the call, rather than assuming
            // PauseGame always pauses.
            pauseGo.SetActive(GameFramework.Game.Instance.IsPause ? true : false);

            if (PKListener.State == GameState.OnStart)
            {
                // An interstitial is offered only in the OnStart state, when ads are not removed,
                // one is ready and the ad location is open; passing null means its result is
                // ignored.
                if (!PrefData.IsNoAD() && TJSDKBase.Instance.IsInsertReady() && TJSDKBase.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
                {
                    TJSDKBase.Instance.ShowInsert(null);
                }
            }
        }

        public void Back()
        {
            UISceneManager.Instance.BackToHome();
            TJSDKBase.Instance.AnalyzeEvent("button_replay");
            TJSDKBase.Instance.CloseBanner();
        }

        public void SoundCon()
        {
            // The first read defaults to "open", so with nothing saved a press turns sound off.
            // The else-if reads without a default and turns sound back on only when the value is
            // "close", and each time it does, the volume is reset to 0.4.
            if(PlayerPrefs.GetString("AudioState", "open") == "open")
            {
                soundGo.SetActive(false);
                PlayerPrefs.SetString("AudioState", "close");
                bgAud.enabled = false;
            }
            else if(PlayerPrefs.GetString("AudioState") == "close")
            {
                soundGo.SetActive(true);
                PlayerPrefs.SetString("AudioState", "open");
                bgAud.enabled = true;
                bgAud.volume = 0.4f;
            }
        }
    }
}
