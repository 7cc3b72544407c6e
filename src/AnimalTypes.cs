/// <summary>
/// Animal species; None is 0, so cat is 2, while ShopItem.Cat is 0.
/// </summary>
public enum AnimalTypes
{
	None,
	bunny,
	cat,
	cheetah,
	cow,
	deer,
	dragon,
	elephant,
	hamster,
	horse,
	panda,
	platypus,
	puppy,
	sheep,
	unicorn,
	zebra,
	bear,
	boar,
	unicat
}
