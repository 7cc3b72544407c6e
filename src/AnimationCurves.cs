/// <summary>
/// Named curve choices: Spring (0, the default) and BoomBox (1).
/// </summary>
public enum AnimationCurves
{
	Spring,
	BoomBox
}
