/// <summary>
/// Dialog progress states; Dismissed is 0, so an unset dialog reads as dismissed.
/// </summary>
public enum AnimalDialogState
{
	Dismissed,
	InProgress,
	Completed
}
