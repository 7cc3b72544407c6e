using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 4, Basketball: three animals wait their turn by the cannon at the lower left; the basket
    // hangs at the upper right in three sizes, with its level's reward; the progress bar, the coins
    // bar and the end popups.
    public static class Basketball
    {
        // The touch point of the cannon and the top right where the basket frame hangs, in world units.
        public static readonly Vector3 CannonPosition = new Vector3(-5, -3.5f, 0);
        public static readonly Vector3 HoopsPosition = new Vector3(6, 2, 0);

        public static void Build()
        {
            MiniKit.Framework();
            MiniKit.Music();
            Kit.Sounds();
            Kit.Camera(5);
            Kit.Go("TouchController").AddComponent<TouchController>();

            var canvasObject = Kit.Go("Canvas");
            var canvas = canvasObject.AddComponent<Canvas>();
            var ui = canvasObject.transform;
            // The progress bar starts before the controller, which shifts its trophy in Start; its
            // step marks count from the bar's left end.
            var progress = Kit.Go("Progress", ui, 960, 1000).AddComponent<BasketballProgress>();
            MiniKit.Image("Bar", progress.transform, 0, 0, 977, 20);
            progress.stepPlaceholder = Kit.Go("Steps", progress.transform, -488.5f, 0).transform;
            var step = Kit.Prefab("Step");
            step.AddComponent<Image>().sprite = Art.Sprite("step");
            progress.step = step;
            progress.trophies = new[] { Art.Sprite("trophy1"), Art.Sprite("trophy2") };
            progress.animalImage = MiniKit.Image("ProgressAnimal", progress.transform, -488, 0, 60, 60);
            progress.trophyImage = MiniKit.Image("ProgressTrophy", progress.transform, -488, 0, 60, 60);

            var controller = Kit.Go("BasketballGame").AddComponent<BasketballGameController>();
            controller.progress = progress;
            controller.canvas = canvas;
            controller.leftWall = Kit.Go("LeftWall", null, -10, 0).transform;
            controller.rightWall = Kit.Go("RightWall", null, 10, 0).transform;
            controller.coinHitFX = Effect("CoinHitFX");
            controller.cannonShotFX = Effect("CannonShotFX");
            var coin = Kit.Prefab("Coin");
            coin.AddComponent<Image>().sprite = Art.Sprite("coin");
            coin.AddComponent<Coin>();
            controller.prefabCoin = coin;
            controller.levelData = new[]
            {
                Level(0, 5, RewardType.Coin, BasketPosition.Top, BasketSize.Large, BasketMovement.None),
                Level(1, 5, RewardType.Coin, BasketPosition.Middle, BasketSize.Medium, BasketMovement.None),
                Level(2, 10, RewardType.Gift, BasketPosition.Top, BasketSize.Large, BasketMovement.HorizontalSlow),
                Level(3, 10, RewardType.Coin, BasketPosition.Middle, BasketSize.Small, BasketMovement.VerticalSlow),
            };
            controller.trophieLevels = new[] { 2, 4 };

            // The cannon: a touch on it aims the barrel, whose pivot holds the mounted animal.
            var cannonObject = Kit.Go("Cannon", null, CannonPosition.x, CannonPosition.y);
            var cannon = cannonObject.AddComponent<BasketballCannon>();
            cannonObject.AddComponent<CircleCollider2D>().radius = 1;
            var touchable = cannonObject.AddComponent<Touchable>();
            touchable.type = TouchableTypes.BasketballCannon;
            touchable.basketballCannon = cannon;
            var barrel = Kit.Sprite("Barrel", cannonObject.transform, 0, 0, 0, 0.8f, 1.6f);
            cannon.pivotRotTransform = barrel.transform;
            cannon.toySnapPosition = barrel.transform;
            cannon.shootForce = 14;
            controller.cannon = cannon;

            // The basket frame moves down for the lower positions; each basket moves left in it.
            var hoops = Kit.Go("Hoops", null, HoopsPosition.x, HoopsPosition.y);
            var frame = Kit.Go("BasketFrame", hoops.transform);
            controller.basketFrame = frame;
            controller.basketLarge = Basket("BasketLarge", frame.transform, 2.4f, cannon);
            controller.basketMedium = Basket("BasketMedium", frame.transform, 1.8f, cannon);
            controller.basketSmall = Basket("BasketSmall", frame.transform, 1.2f, cannon);

            controller.animals = new List<BasketballAnimal>();
            controller.waitingSpots = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                controller.waitingSpots.Add(Kit.Go("WaitingSpot" + i, null, CannonPosition.x - 1.5f - 0.8f * i, -4.2f).transform);
                var animalObject = Kit.Go("Animal" + i, null, -12, -4.2f);
                var animal = animalObject.AddComponent<BasketballAnimal>();
                animal.rb = animalObject.AddComponent<Rigidbody>();
                animal.rb.isKinematic = true;
                var sphere = animalObject.AddComponent<SphereCollider>();
                sphere.radius = 0.5f;
                animal.myCollider = sphere;
                animal.skeleton = MiniKit.Spine(animalObject, "Idle");
                controller.animals.Add(animal);
            }

            var coinsBar = Kit.Go("CoinsBar", ui, 1700, 1000).AddComponent<CoinsBar>();
            coinsBar.text = MiniKit.Text("Coins", coinsBar.transform, 0, 0, "0");
            controller.coinsBar = coinsBar;
            MiniKit.Button("HomeButton", ui, 100, 980, controller.ExitGame);

            controller.popupWin = MiniKit.Popup("WinPopUp", ui, Popups.Win, controller.ShowAd, controller.UserCancelWatchAdPopUp, controller.Restart, controller.LoadHome);
            controller.popupLose = MiniKit.Popup("LosePopUp", ui, Popups.Lose, controller.ShowAd, controller.UserCancelWatchAdPopUp, controller.Restart, controller.LoadHome);
            controller.popupWatchAd = MiniKit.Popup("WatchAdPopUp", ui, Popups.WatchAdToContinue, controller.ShowAd, controller.UserCancelWatchAdPopUp, controller.Restart, controller.LoadHome);

            controller.imgFade = MiniKit.Image("Fade", ui, 960, 540, 1920, 1080);
            controller.imgFade.color = new Color(0, 0, 0, 0);
            controller.imgFade.raycastTarget = false;
        }

        private static LevelData Level(int level, int coins, RewardType reward, BasketPosition position, BasketSize size, BasketMovement movement)
        {
            return new LevelData { level = level, coinValue = coins, rewardType = reward, basketPosition = position, basketSize = size, basketMovement = movement };
        }

        // A basket of the given width: child 0 shows the reward above it, child 1 is the hoop, a
        // trigger that reports an animal falling in to the cannon.
        private static GameObject Basket(string name, Transform frame, float width, BasketballCannon cannon)
        {
            var basket = Kit.Sprite(name, frame, 0, 0, 0, width, 0.3f).gameObject;
            basket.SetActive(false);
            var rewardRenderer = Kit.Add<SpriteRenderer>("Reward", basket.transform, 0, 3);
            var reward = rewardRenderer.gameObject.AddComponent<BasketballReward>();
            reward.spriteRenderer = rewardRenderer;
            reward.coinSprite = Art.Sprite("reward_coin");
            reward.giftSprite = Art.Sprite("reward_gift");
            var hoop = Kit.Go("Hoop", basket.transform);
            var trigger = hoop.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            // The basket's scale is (width, 0.3): the trigger spans the width and 1.5 units of height.
            trigger.size = new Vector3(1, 5, 2);
            hoop.AddComponent<CollisionDetector>().basketballCannon = cannon;
            return basket;
        }

        private static GameObject Effect(string name)
        {
            var prefab = Kit.Prefab(name);
            prefab.AddComponent<SpriteRenderer>().sprite = Art.Sprite(name);
            prefab.AddComponent<DestroySelf>();
            return prefab;
        }
    }
}
