/// <summary>
/// Matching choices; cheetah is 0 here but 3 in AnimalTypes.
/// </summary>
public enum MatchingOptions
{
	cheetah,
	deer,
	dragon,
	hamster,
	platypus,
	sheep,
	unicorn,
	zebra
}
