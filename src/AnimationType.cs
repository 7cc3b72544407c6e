/// <summary>
/// Spine track indices for SpineAnimationsController.AddRef: idle is 0 and reaction is 1, like
/// AnimationTrack's Movement and Emotion.
/// </summary>
public static class AnimationType
{
    public const int idle = 0;
    public const int reaction = 1;
}
