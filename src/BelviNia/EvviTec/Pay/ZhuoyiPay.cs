/*
 * Creates its own Java object once, initialising it with two keys and registering
 * TJSDK.OnPayResult; Pay sends the amount as a string of hundredths.
 */
using System;
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class ZhuoyiPay : PayBase
    {

        public override void Init( params string[] key )
        {
            // Repeated Init calls keep the first Java object and ignore any later keys.
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.zhuoyi.pay.Main");
                jo.Call("init", key[0], key[1]);
                jo.Call("setCallBack", "TJSDK", "OnPayResult");
            }

        }

        public override void Pay ( string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack )
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // For example "6" becomes "600".
            jo.Call ( "pay", ((int)( float.Parse(moneyAmount) * 100)).ToString(), productName, produceDesc );
            this.payCallBack = payCallBack;
        }

    }
}
