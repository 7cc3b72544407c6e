/// <summary>
/// Shop items; Cat is 0, so the numbers differ from AnimalTypes, where cat is 2.
/// </summary>
public enum ShopItem
{
	Cat,
	Puppy,
	Cow,
	Elephant,
	Cheetah,
	Horse,
	Bunny,
	Panda,
	Platypus,
	Hamster,
	Deer,
	Zebra,
	Sheep,
	Unicorn,
	Dragon,
	Bear,
	Boar,
	Unicat
}
