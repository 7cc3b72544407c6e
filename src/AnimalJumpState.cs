/// <summary>
/// Jump phases Start, InAir and End, plus Neutral; Start, not Neutral, is the default.
/// </summary>
public enum AnimalJumpState
{
	Start,
	InAir,
	End,
	Neutral
}
