// Stand-in for the SuperAwesome SDK's AwesomeAds: remembers that the SDK was started.
namespace tv.superawesome.sdk.publisher
{
    public static class AwesomeAds
    {
        public static bool Initialized { get; private set; }

        public static bool LoggingEnabled { get; private set; }

        public static void init(bool loggingEnabled)
        {
            Initialized = true;
            LoggingEnabled = loggingEnabled;
        }
    }
}
