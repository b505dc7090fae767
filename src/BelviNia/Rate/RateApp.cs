/*
 * Sends a rate request to a Java helper, naming the channel by its enum name, and keeps rating
 * state in PlayerPrefs.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace BelviNia.Rate
{
    public class RateApp
    {
        public enum Channel
        {
            unknown,
            appstore,
            google,
            oppo,
            vivo,
            huawei,
            meizu,
            jinli,
            lenovo,
            coolpay,
            yyb,
            qihoo,
            xiaomi,
            m4399,
            jiuyou,
            baidu,
            nubia,
            samsung,
            taptap,
            haoyou,
            xiaoqi,
            youyi,
            sougou,
            anzhi,
            ppzs,
            mmy,
            dangle,
            cczs,
            guopan,
            yyh,
            mzw,
            tongbu,
            yiwan
        }

        #region Method

        [DllImport ( "__Internal" )]
        static extern void rateApp ( int appid );
        #endregion

        /// <summary>
        /// Stored as a string because PlayerPrefs has no long type; with nothing saved, the default
        /// "0" yields 0, and a non-numeric saved value makes the getter throw.
        /// </summary>
        private static long OriginTime
        {
            get { return long.Parse ( PlayerPrefs.GetString ( "OriginTime","0" ) ); }
            set => PlayerPrefs.SetString ( "OriginTime",value.ToString () );
        }

        private static bool HasRate
        {
            // Stored as an int, 0 for false and 1 for true; any nonzero value reads as true.
            get { return Convert.ToBoolean ( PlayerPrefs.GetInt ( "HasRate",0 ) ); }
            set => PlayerPrefs.SetInt ( "HasRate", Convert.ToInt32 ( value ) );
        }

        private static int day = 2;
        private static AndroidJavaObject jo;

        /// <summary>
        /// Creates the Java helper on first use and reuses it after that; the channel is sent as
        /// its enum name, so Channel.yyb sends "yyb" and the default sends "appstore".
        /// </summary>
        public static void RateGame ( Channel channel = Channel.appstore )
        {
            if (jo == null)
            {
                jo = new AndroidJavaObject("com.tjutil.JumpRate");
            }
            jo.Call("rate", channel.ToString());
        }
    }
}
