/// <summary>
/// Basket motion options; None is 0, and the others pair an axis with a speed.
/// </summary>
public enum BasketMovement
{
	None,
	VerticalSlow,
	VerticalFast,
	HorizontalSlow,
	HorizontalFast
}
