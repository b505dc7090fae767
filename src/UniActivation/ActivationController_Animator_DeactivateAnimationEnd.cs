using UnityEngine;

namespace UniActivation {
    /// <summary>
    /// A "StateMachineBehaviour" to add to an ActivationController_Animator
    /// </summary>
    [AddComponentMenu ("UniActivation/ActivationController_Animator_DeactivateAnimationEnd")]
    public class ActivationController_Animator_DeactivateAnimationEnd : StateMachineBehaviour {

        /// <summary>
        /// Notifies the animator's ActivationController_Animator that the deactivation animation has ended.
        /// </summary>
        public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            // Put this on the state reached when the deactivation animation ends; the controller
            // is told on entering it.
            base.OnStateEnter (animator, stateInfo, layerIndex);
            //find activation controller
            ActivationController_Animator controller = animator.GetComponent<ActivationController_Animator> ();
            // Only the Animator's own GameObject is searched; with no controller there, nothing
            // happens.
            if (controller != null) {
                //trigger end of deactivation animation
                controller.DeactivateAnimationEnd ();
            }
        }
    }
}
