/*
 * Bridges purchase, restore and init calls to native functions linked into the app. All three
 * share one static delegate: each call replaces it with its own callback. The static
 * PayResultCallback then forwards each native result to whichever callback was set last.
 */
using System;
using System.Runtime.InteropServices;
using AOT;
using BelviNia.LANLANIA;

namespace BelviNia.LANLANIA
{
	public class ApplePay : MonoSingleton<ApplePay>
	{
        #region Method

        [DllImport ( "__Internal" )]
		static extern void pay(string goodID,PayResultDelegate callBack);

		[DllImport ( "__Internal" )]
		static extern void restorePay(PayResultDelegate callBack);

		[DllImport ( "__Internal" )]
		static extern void initPay(PayResultDelegate callBack);

        #endregion
		
		public delegate void PayResultDelegate ( string goodID, bool flag );

		static PayResultDelegate payResultDelegate = null;


        public void Init(Action<string,bool> callBack)
		{
			payResultDelegate = ( string goodID,bool flag ) => 
			{
			    callBack(goodID, flag);
			} ;
		    initPay ( PayResultCallback );
		}

		public void Pay ( string goodID,Action<string,bool> callBack )
        {
            payResultDelegate = ( string gID, bool flag ) =>
            {
                callBack(gID,flag);
            };
            pay ( goodID, PayResultCallback );
        }

        public void RestorePay ( Action<string, bool> callBack )
        {
            payResultDelegate = ( string goodID, bool flag ) =>
            {
                callBack ( goodID, flag );
            };
            restorePay ( PayResultCallback);
        }

		/// <summary>
		/// Under ahead-of-time compilation, native code can call back only into a static method
		/// marked this way, so it cannot reach instance state directly; the static field carries
		/// the callback across.
		/// </summary>
		[MonoPInvokeCallback(typeof(PayResultDelegate))]
		static void PayResultCallback(string goodID,bool flag)
		{
			payResultDelegate?.Invoke ( goodID, flag );
		}
    }
}
