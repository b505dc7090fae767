/*
 * Registers TJSDK.OnPayResult on the current activity and initialises with one key; Pay sends the
 * amount as a whole number, and exit is forwarded to the Java side.
 */
using UnityEngine;
using System;

namespace BelviNia.EvviTec.Pay
{
    public class SougouPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }                        
            jo.Call("setCallBack","TJSDK", "OnPayResult");            
            jo.Call("init",key[0]);
        }

        public override void Pay ( string moneyAmount, string productName, string produceDesc,Action<bool> payCallBack )
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The cast truncates toward zero, so "6.9" is sent as 6 and "0.5" as 0, while
            // mMoneyAmount keeps the original string.
            jo.Call ( "pay", (int)float.Parse( moneyAmount),productName,produceDesc);
            this.payCallBack = payCallBack;
        }
        public override void OnExitGame ()
        {
            jo.Call ( "onExitGame" );
        }
    }
}
