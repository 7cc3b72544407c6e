/// <summary>
/// Basket sizes in ascending order: Small (0), Medium (1), Large (2).
/// </summary>
public enum BasketSize
{
	Small,
	Medium,
	Large
}
