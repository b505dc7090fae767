/*
 * Counts confirmed game overs in PlayerPrefs and, on the first LateUpdate after each enable, sets
 * the activator's SelectedIndex to 1 when the notification condition holds and to 0 otherwise. The
 * condition needs three things: the stored count must reach gamePlayedCountBeforeNotification, the
 * challenge menu button must not have been clicked during this instance's life, and at least one
 * challenge must be uncompleted. Listeners are added in Awake and removed in OnDestroy, so the
 * count keeps rising while the object is disabled.
 */
using UnityEngine;
using GameFramework.SimpleGame.Skin;

namespace SnakeBalls
{
	/// <summary>
	/// Activate challenges notification.
	/// </summary>
	[AddComponentMenu("SnakeBalls/ActivateChallengesNotification")]
	public class ActivateChallengesNotification : MonoBehaviour 
	{ 
		/// <summary>
		/// The activator.
		/// </summary>
		public UniActivation.Activator activator;
        /// <summary>
        /// The open challenge menu button.
        /// </summary>
        public UnityEngine.UI.Button openChallengeMenuButton;

		/// <summary>
		/// The challenges skin selector spawner.
		/// </summary>
		public SkinSelectorsSpawner challengesSkinSelectorSpawner;
		/// <summary>
		/// The number of game played before first notification.
		/// </summary>
		public int gamePlayedCountBeforeNotification = 2;
		/// <summary>
		/// The game played count save key.
		/// </summary>
		private static string gamePlayedCount_keySave = "ActivateChallengesNotification_GamePlayedCount";

		// did the user has never opened shop ?
		private bool shopHasNeverBeenOpened = true;
		/// <summary>
		/// Set on enable and cleared after one LateUpdate, so the choice is made once per enable
		/// rather than every frame.
		/// </summary>
		private bool firstUpdateAfterEnable;
		
		private int GamePlayedCount
		{
			get
			{
				return PlayerPrefs.GetInt (gamePlayedCount_keySave, 0);
			}
			set
			{
				PlayerPrefs.SetInt (gamePlayedCount_keySave, value);
			}
		}

		private bool MustNotify
		{
			get
			{
				// With the default threshold of 2, a stored count of 1 gives index 0 and a count
				// of 2 gives index 1, provided the button was not clicked and a challenge remains.
				return (GamePlayedCount >= gamePlayedCountBeforeNotification) && shopHasNeverBeenOpened && !AllChallengesCompleted;
			}
		}

        private bool AllChallengesCompleted
        {
            get
            {
                foreach (var skinSelector in challengesSkinSelectorSpawner.SkinSelectors)
                {
                    // Every selector must carry a ChallengeIconCompletion. An empty selector list
                    // counts as all completed.
                    if (! skinSelector.GetComponent<ChallengeIconCompletion>().ChallengeCompleted)
                        return false;
                }
                return true;
            }
        }

        private void OnEnable ()
		{
			firstUpdateAfterEnable = true;
		}

		private void Awake ()
		{
			openChallengeMenuButton.onClick.AddListener(OnChallengeMenuOpen);
			GameFramework.SimpleGame.ContinueManager.onGameOverConfirmed += OnGameOverConfirmed;
		}

		private void OnDestroy ()
		{
			openChallengeMenuButton.onClick.RemoveListener(OnChallengeMenuOpen);
			GameFramework.SimpleGame.ContinueManager.onGameOverConfirmed -= OnGameOverConfirmed;
		}

		private void LateUpdate ()
		{
			if (firstUpdateAfterEnable)
			{
				firstUpdateAfterEnable = false;
				
				activator.SelectedIndex = MustNotify ? 1 : 0;
			}
		}

        private void OnChallengeMenuOpen ()
        {
			shopHasNeverBeenOpened = false;
        }

		private void OnGameOverConfirmed ()
		{
			GamePlayedCount = GamePlayedCount + 1;
		}
	}
}
