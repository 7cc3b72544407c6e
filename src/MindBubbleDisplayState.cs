/// <summary>
/// Mind bubble visibility; Hide is 0, so a bubble defaults to hidden.
/// </summary>
public enum MindBubbleDisplayState
{
	Hide,
	Show
}
