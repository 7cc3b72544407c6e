// Stand-in for the Chartboost SDK's CBSettings (API before 8.x): the Amazon store switch, with no effect here.
namespace ChartboostSDK
{
    public static class CBSettings
    {
        public static void SetAsAmazon()
        {
        }
    }
}
