/// <summary>
/// Rocking directions: Back (0, the default) or Forth.
/// </summary>
public enum RockDirection
{
	Back,
	Forth
}
