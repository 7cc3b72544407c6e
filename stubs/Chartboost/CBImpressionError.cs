// Stand-in for the Chartboost SDK's CBImpressionError (API before 8.x): the failures this stand-in reports.
namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        NoAdFound,
        SessionNotStarted
    }
}
