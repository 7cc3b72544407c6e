/// <summary>
/// Dialog action kinds: Animation (0) or Emoji (1).
/// </summary>
public enum DialogAction
{
	Animation,
	Emoji
}
