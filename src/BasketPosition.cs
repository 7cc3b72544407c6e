/// <summary>
/// Basket placement runs from Top (0) through Middle to Bottom (2).
/// </summary>
public enum BasketPosition
{
	Top,
	Middle,
	Bottom
}
