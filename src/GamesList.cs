/// <summary>
/// Mini-games numbered 0 to 3; Basketball is 2 here but 1 in GameType.
/// </summary>
public enum GamesList
{
	Jumper,
	Drawing,
	Basketball,
	Postcard
}
