/// <summary>
/// HintManState values: None (0, the default) or Show.
/// </summary>
public enum HintManState
{
	None,
	Show
}
