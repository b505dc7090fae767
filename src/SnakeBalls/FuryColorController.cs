using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/FuryColorController")]
	public class FuryColorController : MonoBehaviour
	{
		public float loopPeriod = 0.1f;
		
		public float s = 1.0f;
		
		public float b = 1.0f;

		// @private
		private float elapsedTime = 0f;
		private HSBColor hsbColor;

		// Unity
		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake ()
		{
			// s and b are read once here. Inspector changes after Awake have no effect.
			hsbColor = new HSBColor ( 0f , s , b );

			FuryManager.onFuryStart += OnFuryStart;
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy ()
		{
			FuryManager.onFuryStart -= OnFuryStart;
		}

		/// <summary>
		/// Raises the fury start event.
		/// </summary>
		void OnFuryStart ()
		{
			// Every fury restarts the cycle at hue 0.
			elapsedTime = 0f;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () 
		{
			// FuryAvailable is false when there is no FuryManager. That makes the Instance access
			// below reachable only with a live instance.
			if ( FuryManager.FuryAvailable == false )
			{
				return;
			}

			if ( FuryManager.Instance.FuryInProgress == false )
			{
				return;
			}

			elapsedTime += Time.deltaTime;
			// Repeat keeps time in [0, loopPeriod), so h sweeps 0..1 once per period. At 0.1 s the
			// hue cycles ten times a second.
			elapsedTime = Mathf.Repeat ( elapsedTime , this.loopPeriod );

			float h = elapsedTime / this.loopPeriod;

			this.hsbColor.h = h;

			FuryManager.Instance.furyColor = this.hsbColor.ToColor ();
		}
	}
}
