using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/CloseChallengePopUpButton")]
	public class CloseChallengePopUpButton : UniUI.MenuButton 
	{

		public ChallengePopUp popUp;
		
		/// <summary>
		/// Raises the click event.
		/// </summary>
		public override void OnClick()
		{
			// Close plays the shrink tween. The window is deactivated only when the tween ends.
			popUp.Close ();
		}
	}
}
