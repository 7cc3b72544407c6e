/*
 * Holds the reward shown in a basket: InitReward copies the coin value and reward type from a
 * LevelData and shows the coin or gift sprite, while Show and Hide switch its GameObject on and
 * off.
 */
using UnityEngine;

public class BasketballReward : MonoBehaviour
{
    public int                      coinValue;
    public RewardType               rewardType;

    public Sprite                   coinSprite;
    public Sprite                   giftSprite;

    public SpriteRenderer           spriteRenderer;

        public void InitReward (LevelData _levelData)
        {
            coinValue = _levelData.coinValue;

            // Any reward type other than Coin or Gift keeps the coin sprite.
            Sprite rewardSprite = coinSprite;
            rewardType = _levelData.rewardType;
            switch (rewardType)
            {
                case RewardType.Coin:
                    rewardSprite = coinSprite;
                    break;
                case RewardType.Gift:
                    rewardSprite = giftSprite;
                    break;
            }

            SetImage (rewardSprite);
        }

        void SetImage (Sprite _sprite)
        {
            spriteRenderer.sprite = _sprite;
        }

        public void Show ()
        {
            gameObject.SetActive (true);
        }

        public void Hide ()
        {
            gameObject.SetActive (false);
        }
}
