/*
 * Initialises with three keys, logs in, and only then registers TJSDK.OnPayResult as the result
 * target, relying on PayBase for Pay and result parsing.
 */
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class MeizuPay : PayBase
    {
        public override void Init ( params string[] key )
        {
            using ( AndroidJavaClass jc = new AndroidJavaClass ( "com.unity3d.player.UnityPlayer" ) )
            {
                jo = jc.GetStatic<AndroidJavaObject> ( "currentActivity" );
            }
            jo.Call ( "init",key[0], key[1],key[2] );
            jo.Call ( "login" );
            jo.Call ( "setCallBack","TJSDK", "OnPayResult" );
        }

    }
}
