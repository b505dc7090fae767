using UnityEngine;

namespace UniActivation {

    /// <summary>
    /// An activation controller that follows a master controller, i.e. it activates and deactivates whenever its master does.
    /// </summary>
    [AddComponentMenu ("UniActivation/ActivationController_Animator_Slave")]
    public class ActivationController_Animator_Slave : ActivationControllerBase {
        /// <summary>
        /// Must be assigned before Awake, which subscribes to it without a null check.
        /// </summary>
        public ActivationControllerBase master;

        protected override void OnActiveChange () {
            //when an activation is triggered, activate immediately
            if (Active) {
                gameObject.SetActive (true);
            }
            //upon a deactivation trigger, wait for master
            else {
                // While the master is still animating, hiding waits for its onActivationEnd;
                // otherwise this object hides at once.
                if (!master.ActivationInProgress) {
                    gameObject.SetActive (false);
                }
            }
        }

        /// <summary>
        /// Monobehaviour function, subscribes to master Controller onEnd event
        /// </summary>
        void Awake () {
            master.onActivationEnd += OnActivationEnd;
        }

        /// <summary>
        /// Monobehaviour, unsubscribes to master Controller onEnd event
        /// </summary>
        void OnDestroy () {
            master.onActivationEnd -= OnActivationEnd;
        }

        //once the master's activation ends, apply our own active state
        private void OnActivationEnd (ActivationControllerBase master) {
            // Reads Active at that moment, so a reactivation during the master's animation keeps
            // this object shown.
            gameObject.SetActive (Active);
        }
    }
}
