/// <summary>
/// Popup identifiers run from MatchingMachine (0) to WatchAdToContinue (10).
/// </summary>
public enum Popups
{
	MatchingMachine,
	AdToSkipMatching,
	AdSkipEggHatching,
	BonusCoins,
	WatchAdGetCoins,
	PrivacyPolicy,
	Shop,
	Games,
	Win,
	Lose,
	WatchAdToContinue
}
