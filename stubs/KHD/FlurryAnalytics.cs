// Stand-in for the KHD Flurry Analytics plugin's FlurryAnalytics: records and logs the calls made to it.
using System.Collections.Generic;
using UnityEngine;

namespace KHD
{
    public class FlurryAnalytics
    {
        static FlurryAnalytics instance;

        /// <summary>
        /// Every call, in order, as "Method(arg, ...)".
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        FlurryAnalytics()
        {
        }

        public static FlurryAnalytics Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FlurryAnalytics();
                }
                return instance;
            }
        }

        /// <summary>
        /// Unlike the plugin, which passes these calls to the native Flurry SDK, this stub sends
        /// nothing anywhere. It logs every call whatever SetDebugLogEnabled was given.
        /// </summary>
        void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("Flurry stand-in: " + call);
        }

        public void SetDebugLogEnabled(bool enabled)
        {
            Record("SetDebugLogEnabled(" + enabled + ")");
        }

        public void SetAppVersion(string appVersion)
        {
            Record("SetAppVersion(" + appVersion + ")");
        }

        public void StartSession(string iOSApiKey, string androidApiKey, bool sendCrashReports)
        {
            Record("StartSession(" + iOSApiKey + ", " + androidApiKey + ", " + sendCrashReports + ")");
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            var values = new List<string>();
            foreach (var parameter in parameters)
            {
                values.Add(parameter.Key + "=" + parameter.Value);
            }
            Record("LogEvent(" + eventName + ", {" + string.Join(", ", values) + "})");
        }
    }
}
