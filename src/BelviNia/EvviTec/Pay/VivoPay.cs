/*
 * Registers TJSDK.OnPayResult on the current activity and initialises with three keys. Pay formats
 * the amount to two decimals before both sending and storing it, and exit goes to the Java side.
 */
using UnityEngine;
using System;

namespace BelviNia.EvviTec.Pay
{
    public class VivoPay : PayBase
    {
        public enum PayType
        {
            /// <summary>
            /// ＳＤＫ切换支付模式
            /// </summary>
            board,
            /// <summary>
            /// 微信支付
            /// </summary>
            weixin,
            /// <summary>
            /// 支付宝支付
            /// </summary>
            alipay,
        }
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack","TJSDK", "OnPayResult");         
            jo.Call("init",key[0], key[1], key[2]);
        }

        public override void Pay ( string moneyAmount, string productName, string produceDesc ,Action<bool> payCallBack)
        {
            // Storing the formatted form means AnalyzePay gets "6.00" for an input of "6",
            // matching what the SDK was sent; non-numeric input throws here.
            mMoneyAmount = float.Parse ( moneyAmount ).ToString ( "0.00" );
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call ( "pay",mMoneyAmount,productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame ()
        {
            jo.Call ( "onExitGame" );
        }

    }
}
