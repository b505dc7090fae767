/*
 * Runs the timed fury state. StartFury raises a counter, resets the timer and fires onFuryStart,
 * and Update calls StopFury once furyDuration seconds pass, which fires onFuryStop. Both methods
 * ignore calls that would not change the state, so each event fires once per transition.
 * GameBehaviour hooks reset the counter, timer and flag when a game loads. The static
 * FuryAvailable is false when no manager is registered or a custom challenge is in progress.
 */
using UnityEngine;

using GameFramework;
using UniGameMode;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/FuryManager")]
	public class FuryManager : GameBehaviour
	{
		public static System.Action onFuryStart;
		
		public static System.Action onFuryStop;

		public ChallengeManager challengeManager;
		
		public float startFuryValueMin = 25f;
		
		public float startFuryValueMax = 50f;

		public float startFuryValueIncreaseStep = 5f;
		
		public float furyDuration = 8f;

		public float furySpeedMultiplicator = 1.5f;

		public Color furyColor;

		public float furyOptionPeriod = 20f;
		
		public FuryOptionController furyOptionController;

		public int vibrationBlockMinValue = 11;
		
		public bool useVibrationWhenInFury;
		
		public bool furyAvailable = true;

		private static FuryManager instance;

		private bool furyInProgress;

		private float elapsedFuryTime;

		private int furyCount;

		public static FuryManager Instance
		{
			get { return instance; }
		}

		public float StartFuryValue
		{
			get
			{
				// The threshold grows with each fury this game and is capped. With the defaults
				// 25, 5 and 50, a furyCount of 0 gives 25, 3 gives 40, and 5 or more gives 50.
				return Mathf.Clamp ( this.startFuryValueMin + this.furyCount * this.startFuryValueIncreaseStep , this.startFuryValueMin , this.startFuryValueMax );
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="SnakeBalls.FuryManager"/> fury in progress.
		/// </summary>
		/// <value><c>true</c> if fury in progress; otherwise, <c>false</c>.</value>
		public bool FuryInProgress
		{
			get
			{
				return this.furyInProgress;
			}
		}
		
		public bool InstanceFuryAvailable
		{
			set
			{
				this.furyAvailable = value;
			}
			
			get
			{
				// The setter stores only the flag, so setting it true during a custom challenge
				// still reads false here.
				return this.furyAvailable && !( ChallengeManager.CustomChallengeInProgress );
			}
		}
		
		public static bool FuryAvailable
		{
			set
			{
				// Unlike the getter, the setter needs a registered instance.
				instance.InstanceFuryAvailable = value;
			}
			
			get
			{
				if ( FuryManager.instance == null ) return false;
				return FuryManager.instance.InstanceFuryAvailable;
			}
		}

		/// <summary>
		/// Starts the fury.
		/// </summary>
		public void StartFury ()
		{
			if ( this.furyInProgress == true ) return;

			// The counter rises before the fury begins. After a load, the first StartFury moves
			// StartFuryValue from 25 to 30 with the defaults.
			this.furyCount++;

			this.furyInProgress = true;

			this.elapsedFuryTime = 0f;

			if ( onFuryStart != null )
			{
				onFuryStart ();
			}
		}

		/// <summary>
		/// Stops the fury.
		/// </summary>
		public void StopFury ()
		{
			if ( this.furyInProgress == false ) return;

			this.furyInProgress = false;

			if ( onFuryStop != null )
			{
				onFuryStop ();
			}
		}

		// GameBehaviour
		protected override void OnAwake ()
		{
			if ( instance == null ) 
			{
				instance = this;
			}
			
			else 
			{
                Debug.LogWarning("A singleton can only be instantiated once!");
                Object.Destroy(gameObject);
            }
		}		
		
		/// <summary>
		/// Clears the static reference only when this object is the registered one.
		/// </summary>
		protected override void OnAwakeEnd()
		{
			if ( instance == this ) 
			{
				instance = null;
			}			
		}

		/// <summary>
		/// Resets state directly, without raising onFuryStop.
		/// </summary>
		protected override void OnLoadGame()
		{
			this.furyCount = 0;
			this.elapsedFuryTime = 0f;
			this.furyInProgress = false;
		}

		protected override void OnLoadGameEnd()
		{
			// StopFury acts and raises onFuryStop only if a fury is still marked in progress here.
			StopFury ();
		}
		
		// Unity
		void Update () 
		{
			if ( this.furyInProgress == true )
			{
				this.elapsedFuryTime += Time.deltaTime;
				// The timer accumulates frame time and ends the fury on the first frame where it
				// reaches furyDuration.
				if ( this.elapsedFuryTime >= this.furyDuration )
				{
					StopFury ();
				}
			}
		}
	}
}
