/// <summary>
/// Baby feeding states; Hungry is 0, so an unset field reads Hungry, not None.
/// </summary>
public enum AnimalBabyEatState
{
	Hungry,
	Eating,
	EatingEnd,
	Sleep,
	None
}
