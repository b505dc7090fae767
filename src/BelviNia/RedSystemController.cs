/*
 * Fetches two on/off switches from a remote check endpoint when the component starts. Start reads
 * the app id from the SDK config, and check runs the request as a coroutine. Each flag is set to
 * true when the JSON response has that key with the value "on"; this code never sets a flag back
 * to false.
 */
using UnityEngine;
using System.Collections;
using BelviNia.LANLANIA;
using System;
using System.Collections.Generic;
using LitJson;

namespace BelviNia
{ 
    public class RedSystemController : MonoSingleton<RedSystemController>
    {
		public bool commentFlag;
		public bool promoFlag;
        protected static string MainUrl = "http://console.example/redsystem/api/check?appId={0}&locationInfo=1&netType=wifi&appVersion={1}";

        protected string appId = "YOUR_APP_ID";

        void Start ()
        {
            Init( TJSDKBase.Instance.SDKConfig );
        }

        public void Init( JsonData config )
        {
            // Three nested lookups, with the same key at the first two levels; the id read here
            // replaces the default before the URL is formatted.
            appId = config["TJNativeiOS"]["TJNativeiOS"]["RedSystemID"].ToString();

            check();
        }

        protected void check()
        {
            StartCoroutine( Request( res => {
                if(res == null || res.Length <= 0)
                    return;

                JsonData jd = JsonMapper.ToObject( res );
                if(jd.Keys.Contains( "comment" ) && jd[ "comment" ].Equals( "on" ))
                    {
					commentFlag = true;
					}

                if(jd.Keys.Contains( "promo" ) && jd[ "promo" ].Equals( "on" ))
                    {
					promoFlag = true;
					}
			} ) );
		}

		IEnumerator Request( Action<string> callback )
		{
			WWW www = new WWW( string.Format( MainUrl,appId,Application.version ));
			yield return www;
			// On a network error the callback gets an empty string, which check treats as no
			// answer, so both flags stay as they were.
			if(www.error != null)
			{
				callback( string.Empty );
			}
			else
			{
				callback( www.text );
			}
		}
    }    	
}
