/// <summary>
/// Jumper game phases; GAMEPLAY is 0, so it is the default.
/// </summary>
public enum JumperState
{
	GAMEPLAY,
	WIN,
	FAILED,
	WATCH_AD_TO_CONTINUE,
	GAMEOVER,
	EXIT
}
