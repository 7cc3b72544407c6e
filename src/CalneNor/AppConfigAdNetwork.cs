/*
 * One ad network of the app config: its service id (the wrapper's service_id), its keys and test
 * mode, and the ad slots it loads (type and key).
 */
using System;
using System.Collections.Generic;

namespace CalneNor
{
    [Serializable]
    public class AppConfigAdNetwork
    {
        public int service_id;
        public Settings settings;
        public List<Ad> ads;

        [Serializable]
        public class Settings
        {
            public string key1;
            public string key2;
            public string key3;
            /// <summary>
            /// 1 turns test mode on.
            /// </summary>
            public int test_mode;
        }

        [Serializable]
        public class Ad
        {
            public string type;
            public string key;
        }
    }
}
