/// <summary>
/// Hint kinds: tap the egg, tap the gift, or HintOther.
/// </summary>
public enum HintType
{
	HintTapEgg,
	HintTapGift,
	HintOther
}
