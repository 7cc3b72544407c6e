/// <summary>
/// Reward kinds: Coin (0, the default) or Gift.
/// </summary>
public enum RewardType
{
	Coin,
	Gift
}
