/*
 * Menu button whose click starts a custom challenge built from the pop-up's current challenge skin
 * selector.
 */
using UnityEngine;
using UniUI;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/StartChallengePopUpButton")]
    public class StartChallengePopUpButton : MenuButton
    {
        /// <summary>
        /// Read on every click, so it must be assigned.
        /// </summary>
        public ChallengePopUp popUp;

        // ------------------------------------------------------------------
        public override void OnClick()
        {
            ChallengeManager.Instance.StartCustomChallenge(popUp.CurrentChallengeSkinSelector);
        }
    }
}
