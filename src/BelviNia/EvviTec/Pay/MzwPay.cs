/*
 * Registers TJSDK.OnPayResult on the current activity before calling initIncent with key[0],
 * key[1] and a fixed label, then logs in; Pay and result parsing come from PayBase.
 */
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class MzwPay : PayBase
    {
        public override void Init ( params string[] key )
        {
            using ( AndroidJavaClass jc = new AndroidJavaClass ( "com.unity3d.player.UnityPlayer" ) )
            {
                jo = jc.GetStatic<AndroidJavaObject> ( "currentActivity" );
            }
            jo.Call ( "setCallBack","TJSDK", "OnPayResult" );
            jo.Call ( "initIncent", key[0], key[1], "激励视频");
            OnLoginGame ();
        }

        public override void OnLoginGame ()
        {
            jo.Call ( "login" );
        }
    }
}
