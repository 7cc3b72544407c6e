/// <summary>
/// Touch gestures: None (0, the default) until a swipe is detected.
/// </summary>
public enum TouchGesture
{
	None,
	Swipe
}
