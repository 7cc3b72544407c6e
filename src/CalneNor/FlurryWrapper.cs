/*
 * Starts a Flurry Analytics session once the app config is ready. Init only marks the wrapper as
 * initializing; Update must then be polled, and when AppConfig.state is 1 it either starts the
 * session with flurry_id or, if that id is null or empty, drops back to disabled without retrying.
 */
using KHD;
using UnityEngine;

namespace CalneNor
{
	public class FlurryWrapper
	{
		public static bool send_crash_reports = true;
		public static bool enable_ios_iap_reporting = true;


		const int STATE_DISABLED = 0;
		const int STATE_INITIALIZING = 1;
		const int STATE_ENABLED = 2;
		static int state= STATE_DISABLED;

		public static void Init ()
		{
			state = STATE_INITIALIZING;

		}


		public static void Update ()
		{
			if (state == STATE_INITIALIZING && AppConfig.state == 1)
			{
				Debug.Log ("FlurryWrappr initializing: "+AppConfig.settings.flurry_id);

				//if I do not have flurry id available, I am not up
				if (AppConfig.settings.flurry_id == null || AppConfig.settings.flurry_id == ""){
					state = STATE_DISABLED;
					return;
				}
				string FLURRY_APP_KEY = AppConfig.settings.flurry_id;

				FlurryAnalytics.Instance.SetDebugLogEnabled (true);
				FlurryAnalytics.Instance.SetAppVersion ("Unity_v" + 1);
				FlurryAnalytics.Instance.StartSession (FLURRY_APP_KEY, FLURRY_APP_KEY, send_crash_reports);

				state = STATE_ENABLED;
			}
		}
	}
}
