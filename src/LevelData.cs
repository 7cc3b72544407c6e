/*
 * Serializable settings for one level: coin value, reward type, and basket position, size and
 * movement.
 */
using UnityEngine;


[System.Serializable]
public class LevelData
{
    public int level;
    public int coinValue;
    public RewardType rewardType;
    public BasketPosition basketPosition;
    public BasketSize basketSize;
    public BasketMovement basketMovement;
}
