/// <summary>
/// Basketball animal phases run from Init (0, the default) to MoveOffScreen (7).
/// </summary>
public enum BasketballAnimalState
{
	Init,
	Ready,
	MoveToTarget,
	InAir,
	RemoveFromScreen,
	AddToRow,
	Removed,
	MoveOffScreen
}
