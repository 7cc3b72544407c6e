/// <summary>
/// Show phases: Delay (0, the default), then Show, then Hide.
/// </summary>
public enum ShowState
{
	Delay,
	Show,
	Hide
}
