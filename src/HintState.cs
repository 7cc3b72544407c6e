/// <summary>
/// Hint lifecycle; Disable is 0, so an unset hint starts disabled.
/// </summary>
public enum HintState
{
	Disable,
	Enable,
	Destroy
}
