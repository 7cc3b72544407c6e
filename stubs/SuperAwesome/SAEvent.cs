// Stand-in for the SuperAwesome SDK's SAEvent: the ad events its callbacks report.
namespace tv.superawesome.sdk.publisher
{
    public enum SAEvent
    {
        adLoaded,
        adEmpty,
        adAlreadyLoaded,
        adShown,
        adFailedToShow,
        adClicked,
        adEnded,
        adClosed
    }
}
