/// <summary>
/// Basketball game phases; Init is 0 and WatchAdToContinue is 7.
/// </summary>
public enum BasketballGameState
{
	Init,
	Intro,
	Gameplay,
	LevelTransition,
	Win,
	Lose,
	Exit,
	WatchAdToContinue
}
