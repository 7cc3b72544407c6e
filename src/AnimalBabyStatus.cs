/// <summary>
/// Baby status values; Sleep is 0, and so it is the default when unset.
/// </summary>
public enum AnimalBabyStatus
{
	Sleep,
	Idle,
	Hungry,
	Eat
}
