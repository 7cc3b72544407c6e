/// <summary>
/// Toy use: Empty (0, the default), Equipping, Equipped, Removing, Removed.
/// </summary>
public enum ToyState
{
	Empty,
	Equipping,
	Equipped,
	Removing,
	Removed
}
