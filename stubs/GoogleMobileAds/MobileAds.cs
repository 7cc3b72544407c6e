// Stand-in for the Google Mobile Ads Unity plugin's MobileAds (API before v6): remembers the app id.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }
}
