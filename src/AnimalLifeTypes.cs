/// <summary>
/// Life stages run from Egg to Adult as 0 to 3, and Null is 4.
/// </summary>
public enum AnimalLifeTypes
{
	Egg,
	Newborn,
	Baby,
	Adult,
	Null
}
