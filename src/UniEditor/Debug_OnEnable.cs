/*
 * Component that writes a log line naming this object each time it is enabled.
 */
namespace UniEditor{
    using UnityEngine;

    [AddComponentMenu("UniEditor/Debug_OnEnable")]
    public class Debug_OnEnable : MonoBehaviour{

        private void OnEnable () {
            Debug.Log("On Enable : " + this);
        }
    }
}
