/*
 * Connects the game to a payment SDK on the Android side through the current Unity activity. Init
 * passes seven keys and then starts login. OnPayResult parses pipe-separated result strings and
 * acknowledges each handled purchase with removeCacheRequestId. For restored purchases it grants
 * goods by product name, writing to PrefData and calling TJSDKBase.
 */
using UnityEngine;
using BelviNia.Tools;

namespace BelviNia.EvviTec.Pay
{
    public class HuaweiPay : PayBase
    {
        public override void Init(params string[] key)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            // Needs at least seven keys, key[0] through key[6], passed in order; a shorter array
            // throws before any call reaches Java.
            jo.Call("init",key[0],key[1],key[2],key[3],key[4],key[5],key[6]);
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("loginGame");
        }

        public override void OnSwitchAccount()
        {
            jo.Call("showfloat");
        }

        public override void OnPayResult ( string result )
        {
            string[] str = result.Split ( '|' );

            if ( "0" == str[0] )
            {
                TJLog ( "支付成功" );
                // Unlike the base handler, a success result also needs a second field, the request
                // id, which is then cleared on the Java side; for example "0|abc" clears "abc".
                jo.Call ( "removeCacheRequestId", str[1] );
                payCallBack?.Invoke ( true );
                TJSDKBase.Instance.AnalyzePay ( mMoneyAmount,mProductName,null );
            }
            else if ( "1" == str[0] )
            {
                TJLog ( "支付失败" );
                payCallBack?.Invoke ( false );
            }
            else if ( "-1" == str[0] )
            {
                TJLog ( "支付取消" );
                payCallBack?.Invoke ( false );
            }
            else if ( str[0] == "restore" )
            {
                // Ads are removed for these three products before the per-product grants below
                // run.
                if (  "1200金币" == str[1] || "800金币" == str[1] || "全部解锁" == str[1] )
                {
                    PrefData.RemoveAD ();
                }

                if ( "全部解锁" == str[1] )
                {
                    PrefData.UnlockAllSkin ();
                    // Only an open shop has cards to mark bought.
                    var shopItems = SnakeBalls.UISceneManager.Instance.gameObject.GetComponentInChildren<ShopItems>();
                    // With no ShopItems in the scene, the empty array makes the loop do nothing.
                    var skins = shopItems != null ? shopItems.skins : new Skin[0];
                    for ( int i = 0; i < skins.Length; i++ )
                    {
                        skins[i].BeBought ();
                    }
                    PrefData.RemoveAD ();
                    TJSDKBase.Instance.CloseBanner ();
                    TJSDKBase.Instance.SetAwakeTime ( 999 );
                    TJSDKBase.Instance.RemoveAd ();
                }
                else if ( "800金币" == str[1] )
                {
                    TJSDKBase.Instance.AnalyzeEvent ( "8" );
                    PrefData.AddCoins ( 800 );
                }
                else if ( "1200金币" == str[1] )
                {
                    TJSDKBase.Instance.AnalyzeEvent ( "2" );
                    PrefData.AddCoins ( 2000 );
                }
                else if ( "300金币" == str[1] )
                {
                    TJSDKBase.Instance.AnalyzeEvent ( "3" );
                    PrefData.AddCoins ( 300 );
                }
                else if ( "购买复活" == str[1] )
                {
                    PrefData.SetPayRevive( "yes");
                }
                // Runs for every restore, including an unrecognised product name, which grants
                // nothing but still clears its request id.
                jo.Call ( "removeCacheRequestId",str[2]);
            }
        }
    }
}
