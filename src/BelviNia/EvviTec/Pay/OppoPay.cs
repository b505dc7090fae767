/*
 * Uses the current activity for payment and registers TJSDK.OnPayResult; Pay converts the amount
 * to an integer count of hundredths, and exit goes to the Java side.
 */
using UnityEngine;
using System;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class OppoPay : PayBase
    {
        public override void Init ( params string[] key )
        {
            using ( AndroidJavaClass jc = new AndroidJavaClass ( "com.unity3d.player.UnityPlayer" ) )
            {
                jo = jc.GetStatic<AndroidJavaObject> ( "currentActivity" );
            }
            jo.Call ( "setCallBack","TJSDK", "OnPayResult" );
        }
        public override void Pay ( string moneyAmount, string productName, string produceDesc,Action<bool> payCallBack )
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The amount is parsed, multiplied by 100 and truncated: "6" becomes 600 and "6.5"
            // becomes 650, while a non-numeric amount throws before the call.
            jo.Call ( "pay",(int)(float.Parse(moneyAmount)*100), productName, produceDesc );
            this.payCallBack = payCallBack;
        }
        public override void OnExitGame ()
        {
            jo.Call ( "onExitGame" );
        }
    }
}
