/// <summary>
/// Facing direction; Right is 0, so an unset value means right.
/// </summary>
public enum Direction
{
	Right,
	Left
}
