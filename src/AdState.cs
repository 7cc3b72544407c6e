/// <summary>
/// Ad progress runs from None (0, the default) through Show to Complete.
/// </summary>
public enum AdState
{
	None,
	Show,
	Complete
}
