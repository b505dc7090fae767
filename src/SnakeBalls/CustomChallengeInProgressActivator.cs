using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/CustomChallengeInProgressActivator")]
	public class CustomChallengeInProgressActivator : MonoBehaviour
	{
		public UniActivation.Activator activator;

		private bool started;
		
		// Unity
		/// <summary>
		/// On the enable.
		/// </summary>
		void OnEnable ()
		{
			// The first OnEnable comes before Start and is skipped. Start does the first update,
			// and every later re-enable refreshes.
			if ( started == true )
			{
				UpdateActivation ();
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			this.started = true;

			UpdateActivation ();
		}

		/// <summary>
		/// Updates the activation.
		/// </summary>
		void UpdateActivation ()
		{
			// Index 1 while a custom challenge is in progress, otherwise 0.
			activator.SelectedIndex = ChallengeManager.CustomChallengeInProgress ? 1 : 0;
		}
	}
}
