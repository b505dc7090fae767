/*
 * Turns the Animator back on each time this object is enabled, taking this object's own Animator
 * if none is assigned.
 */
using UnityEngine;

namespace UniActivation {
    [AddComponentMenu ("UniActivation/ActivateAnimatorOnEnable")]
    public class ActivateAnimatorOnEnable : MonoBehaviour {
        public Animator animator;

        private void OnEnable () {
            if (animator == null) {
                animator = GetComponent<Animator> ();
            }
            animator.enabled = true;
        }
    }
}
