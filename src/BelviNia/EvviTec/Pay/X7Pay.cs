/*
 * Creates its own Java object, initialises it with two keys and then registers TJSDK.OnPayResult;
 * everything else comes from PayBase.
 */
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class X7Pay : PayBase
    {
        public override void Init( params string[] key )
        {
            jo = new AndroidJavaObject("com.x7pay.Main");
            jo.Call ( "init",key[0], key[1] );
            jo.Call ( "setCallBack","TJSDK", "OnPayResult" );
        }      
    }
}
