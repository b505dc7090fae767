using UnityEngine;

namespace UniActivation {
    /// <summary>
    /// StateMachineBehaviour: Deactivate Animator whenever a state is entered
    /// </summary>
    [AddComponentMenu ("UniActivation/DeactivateAnimatorOnStateEnter")]
    public class DeactivateAnimatorOnStateEnter : StateMachineBehaviour {
        public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            base.OnStateEnter (animator, stateInfo, layerIndex);
            // The Animator stays off on this state until something re-enables it, such as
            // ActivateAnimatorOnEnable.
            animator.enabled = false;
        }
    }
}
