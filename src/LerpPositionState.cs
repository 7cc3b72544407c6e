/// <summary>
/// Lerp position modes: Delay (0, the default), Random or Fixed.
/// </summary>
public enum LerpPositionState
{
	Delay,
	Random,
	Fixed
}
