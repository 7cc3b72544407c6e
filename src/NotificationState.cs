/// <summary>
/// Notification states: Disabled is 0, CanBeEnabled is 1 and Enabled is 2.
/// </summary>
public enum NotificationState
{
	Disabled,
	CanBeEnabled,
	Enabled
}
