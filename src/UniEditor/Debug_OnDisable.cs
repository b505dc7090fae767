/*
 * Component that writes a log line naming this object each time it is disabled.
 */
namespace UniEditor{
    using UnityEngine;

    [AddComponentMenu("UniEditor/Debug_OnDisable")]
    public class Debug_OnDisable : MonoBehaviour{

        private void OnDisable () {
            Debug.Log("On Disable : " + this);
        }
    }
}
