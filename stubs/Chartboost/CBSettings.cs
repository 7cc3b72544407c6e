// Stand-in for the Chartboost SDK's CBSettings (API before 8.x): the Amazon store switch.
namespace ChartboostSDK
{
    public static class CBSettings
    {
        public static bool IsAmazon { get; private set; }

        public static void SetAsAmazon()
        {
            IsAmazon = true;
        }
    }
}
