/// <summary>
/// Baby interaction stages; CantInteract is 0, the value of any unset field.
/// </summary>
public enum AnimalBabyState
{
	CantInteract,
	CanInteract,
	CanGrow,
	ShowAffection
}
