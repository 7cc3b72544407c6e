/// <summary>
/// Music tracks: None (0) is the main soundtrack, then Jumper and Basketball.
/// </summary>
public enum Track
{
	None,
	Jumper,
	Basketball
}
