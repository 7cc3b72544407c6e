/// <summary>
/// Animation tracks Movement, Emotion and Eat, numbered 0 to 2.
/// </summary>
public enum AnimationTrack
{
	Movement,
	Emotion,
	Eat
}
