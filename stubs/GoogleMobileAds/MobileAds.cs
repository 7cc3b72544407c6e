// Stand-in for the Google Mobile Ads Unity plugin's MobileAds (API before v6): initialising has no effect here.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
