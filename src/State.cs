/// <summary>
/// Sticker states: None (0, the default) or DRAG.
/// </summary>
public enum State
{
	None,
	DRAG
}
