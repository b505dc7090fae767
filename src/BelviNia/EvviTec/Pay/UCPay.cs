/*
 * Registers TJSDK.OnPayResult on the current activity, initialises with two keys and logs in at
 * once; exit goes to the Java side, while Pay and result parsing come from PayBase.
 */
using UnityEngine;

namespace BelviNia.EvviTec.Pay
{
    public class UCPay : PayBase
    {
        /// <summary>
        /// These orientation values are words, not the numeric strings used by the other payment
        /// classes.
        /// </summary>
        public class Direction
        {
            public const string landscape = "landscape";
            public const string portrait = "portrait";
        }

        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack","TJSDK", "OnPayResult");            
            jo.Call("init",key[0], key[1]);
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        public override void OnExitGame ()
        {
            jo.Call ( "onExitGame" );
        }

    }
}
