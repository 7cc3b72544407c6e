/// <summary>
/// Postcard phases; HatSelection is 0, so it is the default first phase.
/// </summary>
public enum PostcardGameState
{
	HatSelection,
	Gameplay
}
