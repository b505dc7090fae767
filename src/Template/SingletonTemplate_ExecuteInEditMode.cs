/*
 * Applies the same single-instance rule, but ExecuteInEditMode makes Awake and OnDestroy also run
 * in the editor, so the slot can be claimed outside play mode.
 */
using UnityEngine;

namespace Template {
    /// <summary>
    /// A simple singleton that executes in edit mode.
    /// </summary>
    [AddComponentMenu ("TemplateFolder/SingletonTemplate_ExecuteInEditor")]
    [ExecuteInEditMode]
    public class SingletonTemplate_ExecuteInEditMode : MonoBehaviour {

        private static SingletonTemplate_ExecuteInEditMode instance;

        public static SingletonTemplate_ExecuteInEditMode Instance { get { return instance; } }

        private void Awake () {
            if (instance == null) {
                instance = this;
                return;
            }
            Debug.LogWarning ("A singleton can only be instantiated once!");
            Destroy (gameObject);
        }

        private void OnDestroy () {
            // Only the holder clears the slot, so a destroyed duplicate leaves the first
            // registered.
            if (instance == this) {
                instance = null;
            }
        }
    }
}
