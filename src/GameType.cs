/// <summary>
/// Game contexts; MainMap is 0, and so it is the default.
/// </summary>
public enum GameType
{
	MainMap,
	Basketball,
	HatDecoration
}
