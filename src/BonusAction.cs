/// <summary>
/// Bonus rotation moves; None is last (4), so the default value is Rotate360.
/// </summary>
public enum BonusAction
{
	Rotate360,
	Rotate720,
	RotateNegative360,
	Rotate180,
	None
}
