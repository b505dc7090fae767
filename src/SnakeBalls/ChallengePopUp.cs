using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/ChallengePopUp")]
	public class ChallengePopUp : MonoBehaviour {

		public GameObject popPopWindow;

		public GameObject popPopMask;

		public Text popUpTitle;

		public Text popUpContent;

		public Text startText;

		public Text closeText;

		public int currentChallengeSkinSelector;

		private bool awaken;

		private bool open;

		/// <summary>
		/// Gets the current challenge skin selector.
		/// </summary>
		/// <value>The current challenge skin selector.</value>
		public int CurrentChallengeSkinSelector
		{
			get
			{
				return currentChallengeSkinSelector;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is open.
		/// </summary>
		/// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
		public bool IsOpen
		{
			get
			{
				return open;
			}
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public void Close()
		{
			_Open ( false );
		}

		/// <summary>
		/// Open the specified skinSelector.
		/// </summary>
		/// <param name="skinSelector">Skin selector.</param>
		public void Open ( int skinSelector )
		{
			// While the popup is open, a second Open is ignored, so the selector and texts keep
			// their first values.
			if ( open == true ) // dont reopen
			{
				return;
			}

			this.currentChallengeSkinSelector = skinSelector;
			
			// fill texts
			ChallengeManager.curChallengeGoalData = ChanllengeGoalData.Instance.goalDataList [currentChallengeSkinSelector];
			// The number is one-based and padded to two digits: selector 0 shows "01", selector 11
			// shows "12".
			popUpTitle.text = ZHLocalization.GetString ( "Challenge_Title" ) + " " + ( skinSelector + 1 ).ToString ( "00" );
			// XXX, YYY and ZZZ take data[0], data[1] and data[2]. Slots a goal type doesn't fill
			// stay 0 and print as "0".
			popUpContent.text = ChallengeManager.curChallengeGoalData.mission.Replace ( "XXX" , ChallengeManager.curChallengeGoalData.data[ 0 ].ToString () ).Replace ( "YYY" , ChallengeManager.curChallengeGoalData.data[ 1 ].ToString () ).Replace ( "ZZZ" , ChallengeManager.curChallengeGoalData.data[ 2 ].ToString () );
			
			_Open ( true );
		}

		// Unity
		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake () 
		{
			if ( awaken == true )
			{
				return;
			}

			awaken = true;

			startText.text = ZHLocalization.GetString ( "key_018" );
			closeText.text = ZHLocalization.GetString ( "key_019" );
		}

		/// <summary>
		/// Opens or closes the popup.
		/// </summary>
		/// <param name="open">If set to <c>true</c> open.</param>
		public void _Open ( bool open )
		{
			DOTween.Kill ( this.popPopWindow.transform , false );

			awaken = true;
			this.open = open;

			if ( open == true )
			{
				popPopWindow.SetActive ( open );

				// Starts at 0.7 scale and springs up to 1 over 0.2 s.
				popPopWindow.transform.localScale = new Vector3 ( 0.7f , 0.7f , 1 );
				popPopWindow.transform.DOScale ( 1,	0.2f ).SetEase ( Ease.OutBack );
			}

			else
			{
				// The window stays active until the shrink ends. The mask below is hidden at once.
				popPopWindow.transform.DOScale ( 0.5f,	0.2f ).SetEase ( Ease.InBack ).OnComplete (

					() =>
					{
						popPopWindow.SetActive ( open );
					}
				);
			}

			// The mask switches at once in both directions, without waiting for the tween.
			popPopMask.SetActive ( open );
		}
	}
}
