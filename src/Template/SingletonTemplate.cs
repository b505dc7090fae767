/*
 * Keeps one live instance of this component: the first to wake claims the static slot, and later
 * ones log a warning and destroy their whole game object.
 */
using UnityEngine;

namespace Template {
    /// <summary>
    /// A simple singleton.
    /// </summary>
    [AddComponentMenu ("TemplateFolder/SingletonTemplate")]
    public class SingletonTemplate : MonoBehaviour {

        #region private variables
        private static SingletonTemplate instance;
        #endregion

        #region public variables and properties
        public static SingletonTemplate Instance { get { return instance; } }
        #endregion

        #region monobehaviour functions
        private void Awake () {
            if (instance == null) {
                instance = this;
                return;
            }
            Debug.LogWarning ("A singleton can only be instantiated once!");
            Destroy (gameObject);
        }

        private void OnDestroy () {
            // Only the current holder clears the slot, so destroying a rejected duplicate leaves
            // the first instance registered.
            if (instance == this) {
                instance = null;
            }
        }
        #endregion
    }
}
