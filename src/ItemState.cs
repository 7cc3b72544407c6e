/// <summary>
/// Draggable item states; None is 0, followed by Returning, Dragging and Hidden.
/// </summary>
public enum ItemState
{
	None,
	Returning,
	Dragging,
	Hidden
}
