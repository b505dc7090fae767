using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/LeaveChallengesButton")]
	public class LeaveChallengesButton : UniUI.MenuButton 
	{
		/// <summary>
		/// Raises the click event.
		/// </summary>
		public override void OnClick ()
		{
			// Relies on a ChallengeManager instance existing when the button is clicked.
			ChallengeManager.Instance.LeaveChallenges ();
		}
	}
}
