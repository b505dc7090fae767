/*
 * Static helpers for Unity touch input. One reports whether multi-touch is on, which a private
 * static switch can veto. The other finds the current frame's touch by finger id.
 */
namespace UniButton{
    using UnityEngine;

    public class TouchUtility{
        
        static bool deactivateMultiTouch;

        public static bool MultiTouchEnabled{

            get{ return Input.multiTouchEnabled && !TouchUtility.deactivateMultiTouch; }
        }

        public static bool TryGetTouchByFingerId(int a_iFingerId, out Touch a_rTouch)
        {
            // On a miss the out value stays a default Touch, so callers must check the returned
            // bool first.
            a_rTouch = new Touch();
            foreach(Touch t in Input.touches)
            {
                if(t.fingerId == a_iFingerId)
                {
                    a_rTouch = t;
                    return true;
                }
            }

            return false;
        }
    }
}
