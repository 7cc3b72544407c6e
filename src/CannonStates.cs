/// <summary>
/// Cannon states: Idle (0, the default) or Ready.
/// </summary>
public enum CannonStates
{
	Idle,
	Ready
}
