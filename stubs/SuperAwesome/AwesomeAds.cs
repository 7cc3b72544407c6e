// Stand-in for the SuperAwesome SDK's AwesomeAds: starting it has no effect here.
namespace tv.superawesome.sdk.publisher
{
    public static class AwesomeAds
    {
        public static void init(bool loggingEnabled)
        {
        }
    }
}
