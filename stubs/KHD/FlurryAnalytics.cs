// Stand-in for the KHD Flurry Analytics plugin's FlurryAnalytics: records the calls made to it.
using System.Collections.Generic;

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

        public void SetDebugLogEnabled(bool enabled)
        {
            Calls.Add("SetDebugLogEnabled(" + enabled + ")");
        }

        public void SetAppVersion(string appVersion)
        {
            Calls.Add("SetAppVersion(" + appVersion + ")");
        }

        public void StartSession(string iOSApiKey, string androidApiKey, bool sendCrashReports)
        {
            Calls.Add("StartSession(" + iOSApiKey + ", " + androidApiKey + ", " + sendCrashReports + ")");
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            var values = new List<string>();
            foreach (var parameter in parameters)
            {
                values.Add(parameter.Key + "=" + parameter.Value);
            }
            Calls.Add("LogEvent(" + eventName + ", {" + string.Join(", ", values) + "})");
        }
    }
}
