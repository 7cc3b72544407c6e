/// <summary>
/// Giftbox contents: Coins (0, the default), ItemLevel or MatchingMachine.
/// </summary>
public enum GiftboxType
{
	Coins,
	ItemLevel,
	MatchingMachine
}
