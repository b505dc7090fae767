/*
 * Serves as the base for the channel payment classes, holding the Java object, the pending
 * callback and the last purchase details that subclasses share. Pay records the purchase and calls
 * the Java pay method. Results come back as strings through OnPayResult, which passes the outcome
 * to the callback and, on success, to AnalyzePay.
 */
using UnityEngine;
using BelviNia.Tools;
using System;

namespace BelviNia.EvviTec.Pay
{
    public class PayBase : TJLogger
	{
        protected AndroidJavaObject jo;
        protected Action<bool> payCallBack;
        protected string mMoneyAmount;
        protected string mProductName;
        protected string mProduceDesc;
        public virtual void Init(params string[] key)
        {
            TJLogError ( "请重载 Init 方法" );
        }

        public virtual void Pay ( string moneyAmount, string productName, string produceDesc,Action<bool> payCallBack )
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call ( "pay",moneyAmount, productName, produceDesc );
            this.payCallBack = payCallBack;
        }

        public virtual void OnPayResult(string result)
        {            
            // Only the first pipe-separated field is read: "0" means success, "1" failure and "-1"
            // cancel; any other code logs nothing and leaves the callback uninvoked.
            string[] str = result.Split('|');

            if ("0" == str [0]) {
                TJLog ("支付成功");   
                payCallBack?.Invoke ( true );       
                // Reports the amount and product name stored by the latest Pay call.
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount,mProductName,null);
            } else if ("1" == str[0]) {
                TJLog("支付失败");
                payCallBack?.Invoke ( false );
            } else if ("-1" == str[0]) {
                TJLog("支付取消");
                payCallBack?.Invoke ( false );
            }
        }

        public virtual void OnLoginGame ()
        {
            TJLogError ( "请重载 OnLoginGame 方法" );
        }

        public virtual void OnSwitchAccount ()
        {
            TJLogError ( "请重载 OnSwitchAccount 方法" );
        }

        public virtual void OnExitGame ()
        {
           EvviTec.Tools.TJTools.Instance.QuitGame ();
        }
    }
}
