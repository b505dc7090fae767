/*
 * Runs a numbered challenge from start to outcome. StartCustomChallenge raises the static
 * in-progress flag and fires onChallengeEnd for any earlier run. It then stores the index, enables
 * the spawner, restarts the game and reports the level start. The run ends through
 * NotifyChallengeCompleted or through ContinueManager's game-over confirmation, and each route
 * checks and clears the flag so only the first one acts. Both routes end on the challenge view,
 * and the run's flags and index are static, so they outlive this instance.
 */
using UnityEngine;
using GameFramework;
using GameFramework.SimpleGame;
using UniSkin;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/ChallengeManager")]
    public class ChallengeManager : MonoBehaviour
    {
        /// <summary>
        /// Static events, so subscriptions outlive this instance: onChallengeStart is raised by
        /// OnChallengeStart, onChallengeCompleted by NotifyChallengeCompleted with the outcome, and
        /// onChallengeEnd by EndChallenge before each new start.
        /// </summary>
        public static System.Action onChallengeStart;
        public static System.Action<bool> onChallengeCompleted;

        public static System.Action onChallengeCompletedEnd;

        public static System.Action onChallengeEnd;

        public Spawner spawner;

        public SkinSelector noChallengeSelector;

        /// <summary>
        /// True from StartCustomChallenge until the run's first outcome or LeaveChallenges; both
        /// outcome paths check and clear it, so a run is reported once.
        /// </summary>
        static bool customChallengeInProgress;

        /// <summary>
        /// Seconds between a challenge outcome and its scheduled end method, for success and
        /// failure alike.
        /// </summary>
        public float challengeCompletionDelay = 3f;
        
		/// **********************
		/// Public Properties
		/// **********************
		
		public static int curChallengeIndex;
        /// <summary>
        /// Set true when a custom challenge starts and set false only in LeaveChallenges, so unlike
        /// the in-progress flag it stays set after the outcome.
        /// </summary>
        public static bool CustomChallengeModel;
        /// <summary>
        /// Outcome of the last finished run: false after failure or when OnChallengeStart raises
        /// its event, true after ChallengeSuccessEnd.
        /// </summary>
        public static bool CompletedChallenge;
        public static ChanllengeGoalData.GoalData curChallengeGoalData;

		public static bool CustomChallengeInProgress {
            get { return customChallengeInProgress; }
        }

        public string shopName = "Challenges";

        public void LeaveChallenges() {
            StartNoChallenge();
        }

        public void StartCustomChallenge(int challengeSkinSelector) {
            customChallengeInProgress = true;
            CustomChallengeModel = true;
            StartChallenge(challengeSkinSelector);
        }

        /// <summary>
        /// Either outcome disables the spawner and schedules an end method after
        /// challengeCompletionDelay; success first saves completion and clears all blocks, bars and
        /// ball items.
        /// </summary>
        public void NotifyChallengeCompleted(bool success) {
            Debug.Log("NotifyChallengeCompleted:"+success);
            if (!customChallengeInProgress) {
                return;
            }
            customChallengeInProgress = false;
            GameView.Instance.ShowChanllengeSuccess(success);
            if (success) {
                ChallengeCompletionSave.SetChallengeCompleted(curChallengeIndex);
                // Walks backwards so entries that leave the lists during Kill or
                // DestroyPoolInstance don't shift the ones not yet visited.
                for (int index = BlockManager.Instance.Blocks.Count - 1; index >= 0; index--) {
                    BlockManager.Instance.Blocks[index].Kill(true);
                }

                /// destroy all bricks and items bricks

                for (int index = BarManager.Instance.Bars.Count - 1; index >= 0; index--) {
                    BarManager.Instance.Bars[index].DestroyPoolInstance();
                }

                for (int index = BallItemManager.Instance.BallItems.Count - 1; index >= 0; index--) {
                    BallItemManager.Instance.BallItems[index].DestroyPoolInstance();
                }
                
                // Invoke finds ChallengeSuccessEnd by name, so renaming that method breaks the
                // call without a compile error.
                spawner.enabled = false;
                /// player should still be able to play for a bit
                Invoke("ChallengeSuccessEnd", challengeCompletionDelay);
            }
            else {
                spawner.enabled = false;
                Invoke("ChallengeFailedEnd", challengeCompletionDelay);
            }
            
            // Raised after the spawner is disabled and the end method scheduled, for both
            // outcomes.
            if (onChallengeCompleted != null) {
                onChallengeCompleted(success);
            }
        }
        
        // ***************************
		// Unity
		// ***************************
		
		void Awake () {
			if( instance == null ) {
				instance = this;
				return;
			}
			
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
        }

        void Start () {
            // Subscribed here and removed in OnDestroy, because the static event would otherwise
            // keep calling a destroyed manager.
            ContinueManager.onGameOverConfirmed += OnGameOverConfirmed;
        }

        void OnDestroy () {
            if (instance == this) {
                instance = null;
            }
            
            ContinueManager.onGameOverConfirmed -= OnGameOverConfirmed;
        }
        
        // ***************************
		// Public Static Properties
		// ***************************
		
		public static ChallengeManager Instance {
            get {
                return instance;
            }
        }

        // ***************************
		// Challenge/Function
		// ***************************

        void OnGameOverConfirmed () {
            // A game over while no challenge runs, or after an outcome was already handled, is
            // ignored.
            if (!customChallengeInProgress) {
                return;
            }
            Debug.Log("OnGameOverConfirmed");

            Umeng.GA.FinishLevel("level" + (curChallengeIndex + 1));

            customChallengeInProgress = false;

            // Returns to the challenge menu with the pop-up for the same challenge open, then ends
            // the manual load.
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView);
            ChallengePopUp pop = ChallengePopUpManager.Instance.popUp;
            pop.Open(curChallengeIndex);

            Game.Instance.CallManualLoadGameEnd();

        }

        /// <summary>
        /// Same return path as a confirmed game over, but it also records the failure and calls
        /// GameOver.
        /// </summary>
        void ChallengeFailedEnd() {
            Debug.Log("ChallengeFailedEnd");
            CompletedChallenge = false;
            Game.Instance.GameOver();
            
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView);
            ChallengePopUp pop = ChallengePopUpManager.Instance.popUp;
            pop.Open(curChallengeIndex);

            Game.Instance.CallManualLoadGameEnd();
        }

        /// <summary>
        /// Unlike the failure path, it opens no pop-up and skips CallManualLoadGameEnd; an
        /// interstitial shows only when one is ready and PrefData.IsNoAD is false.
        /// </summary>
        void ChallengeSuccessEnd() {
            Debug.Log("ChallengeSuccessEnd");
            TJSDKBase.Instance.AnalyzeEvent("challenge" + (curChallengeIndex + 1), null);

            Umeng.GA.FinishLevel("level" + (curChallengeIndex + 1));

            CompletedChallenge = true;
            Game.Instance.GameOver();

            if (TJSDKBase.Instance.IsInsertReady() && !PrefData.IsNoAD())
            {
                TJSDKBase.Instance.ShowInsert(null);
            }
            
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView);
        }

        void ReturnToChallengeSelectionMenu() {
            StopCustomChallenge();
            Game.Instance.CallManualLoadGameEnd();
        }

        /// <summary>
        /// CompletedChallenge is reset only when at least one listener is attached, together with
        /// raising the event.
        /// </summary>
        public void OnChallengeStart() {
            if (onChallengeStart != null) {
                Debug.Log("#######  OnChallengeStart");
                CompletedChallenge = false;
                onChallengeStart();
            }
        }

        void OnChallengeEnd() {
            if (onChallengeEnd != null) {
                Debug.Log("#######  OnChallengeEnd");
                onChallengeEnd();
            }
        }
        
        /// <summary>
        /// Clears both flags but fires no end event and leaves the spawner as it is.
        /// </summary>
        void StartNoChallenge() {
            customChallengeInProgress = false;
            CustomChallengeModel = false;
        }

        void StopCustomChallenge() {
            EndChallenge();
            /// restart the spawning
            Game.Instance.Restart();
        }

        void StartChallenge(int challengeSkinSelector) {
            // Fires onChallengeEnd for the previous run before the index changes and the game
            // restarts.
            EndChallenge();
            // The index is zero-based and every analytics name below adds one, so index 0 reports
            // level1.
            curChallengeIndex = challengeSkinSelector;
            spawner.enabled = true;
            /// start spawning the challenge blocks
            Game.Instance.Restart();

            // Only indices 0 to 14 map to a named event; any other index sends just the level
            // event below.
            switch (curChallengeIndex + 1) {
                case 1:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DYG_DJ", null);
                    break;
                case 2:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DEG_DJ", null);
                    break;
                case 3:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSG_DJ", null);
                    break;
                case 4:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSIG_DJ", null);
                    break;
                case 5:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DWG_DJ", null);
                    break;
                case 6:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DLG_DJ", null);
                    break;
                case 7:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DQG_DJ", null);
                    break;
                case 8:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DBG_DJ", null);
                    break;
                case 9:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DJG_DJ", null);
                    break;
                case 10:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSHIG_DJ", null);
                    break;
                case 11:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSYG_DJ", null);
                    break;
                case 12:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSEG_DJ", null);
                    break;
                case 13:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSSG_DJ", null);
                    break;
                case 14:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSGEG_DJ", null);
                    break;
                case 15:
                    TJSDKBase.Instance.AnalyzeEvent("FKMS_DSWG_DJ", null);
                    break;
                default:
                    break;
            }

            TJSDKBase.Instance.AnalyzeEvent("level" + (curChallengeIndex + 1), null);

            Umeng.GA.StartLevel("level" + (curChallengeIndex + 1));
        }

        /// <summary>
        /// StartChallenge and StopCustomChallenge both raise onChallengeEnd through this method.
        /// </summary>
        void EndChallenge() {
            OnChallengeEnd();
        }
        


        static ChallengeManager instance;
	}
}
