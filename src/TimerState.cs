/// <summary>
/// Cool-down timer states: None (0, the default), Counting, Completed.
/// </summary>
public enum TimerState
{
	None,
	Counting,
	Completed
}
