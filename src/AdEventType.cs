/// <summary>
/// Values of AdServices.state seen after a show: FAILED_TO_SHOW is 0 (idle) and CLOSED is 2
/// (finished).
/// </summary>
public static class AdEventType
{
    public const int FAILED_TO_SHOW = 0;
    public const int CLOSED = 2;
}
