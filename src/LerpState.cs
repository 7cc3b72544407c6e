/// <summary>
/// Lerp modes run from Neutral (0, the default) to LoopToCurve (6).
/// </summary>
public enum LerpState
{
	Neutral,
	Lerp,
	Delay,
	RandomScale,
	CustomScale,
	ScaleToCurve,
	LoopToCurve
}
