using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/ChallengeSuccessActivator")]
	public class ChallengeSuccessActivator : MonoBehaviour
	{
		public UniActivation.Activator activator;

		// Unity
		/// <summary>
		/// On the enable.
		/// </summary>
		void OnEnable ()
		{
			// Back to index 0 on every enable, so a result from an earlier challenge isn't shown.
			activator.SelectedIndex = 0;
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake ()
		{
			// Subscribed from Awake to OnDestroy, so results arrive even while this component is
			// disabled.
			ChallengeManager.onChallengeCompleted += OnChallengeCompleted;
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy ()
		{
			ChallengeManager.onChallengeCompleted -= OnChallengeCompleted;
		}

		/// <summary>
		/// Raises the challenge completed event.
		/// </summary>
		/// <param name="success">If set to <c>true</c> success.</param>
		void OnChallengeCompleted ( bool success )
		{
			// Index 1 on success, 2 on failure.
			activator.SelectedIndex = success ? 1 : 2;
		}
	}
}
