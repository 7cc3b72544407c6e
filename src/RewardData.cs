/// <summary>
/// Serializable result of a round: score, best score, coins collected and animal skin.
/// </summary>
[System.Serializable]
public class RewardData
{
	public int score;
	public int highscore;
	public int coinsCollected;
	public AnimalTypes skinName;
}
