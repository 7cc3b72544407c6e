/*
 * Builds the Jumper scene and fills in the JumperControllerV2 fields before anything wakes. Each
 * parentless Kit.Go object stays inactive until the Kit.Scene wrapper finishes the build, so the
 * fields are set before any Awake runs. The work runs in order: framework, music and sounds; then
 * the camera, event system and canvas; then the controller's grid and jump numbers, its world
 * prefabs and finally its UI. Prefabs made with Kit.Prefab are inactive templates whose copies
 * come out active.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 2, Jumper V2: the animal jumps up a ring of platform rows toward the level's gift, with
    // the left/right buttons, the score, the progress bar, the coins bar and the end popups.
    public static class Jumper
    {
        public static void Build()
        {
            MiniKit.Framework();
            MiniKit.Music();
            Kit.Sounds();
            // An orthographic size of 12 shows 24 world units from the bottom of the screen to the
            // top.
            var camera = Kit.Camera(12);
            // The event system and the canvas raycaster are handed to the controller as
            // uiEventSystem and uiRaycaster.
            var eventSystem = Kit.Go("EventSystem").AddComponent<EventSystem>();
            var canvasObject = Kit.Go("Canvas");
            canvasObject.AddComponent<Canvas>();
            var raycaster = canvasObject.AddComponent<GraphicRaycaster>();

            var controller = Kit.Go("JumperController").AddComponent<JumperControllerV2>();
            controller.gameCamera = camera;
            controller.canvas = canvasObject;
            controller.uiEventSystem = eventSystem;
            controller.uiRaycaster = raycaster;
            controller.gridWidth = 7;
            controller.gridHeight = 10;
            controller.platformWidth = 3;
            controller.platformSpacing = 6;
            // The full height of the rows: 10 rows times a spacing of 6 gives 60 world units.
            controller.repositionDistance = controller.gridHeight * controller.platformSpacing;
            controller.jumperCamOffset = 4;
            controller.jumpSpeed = 2;
            controller.jumpHeight = 3;
            controller.smoothTime = 0.1f;
            // There are seventeen distances here, rising by 5 from 10 to 90.
            controller.levelDistances = new[] { 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90 };
            controller.transformsToReposition = new List<Transform>();
            controller.clipJump = new[] { Art.Clip("jump") };
            controller.clipGift = Art.Clip("gift");
            controller.clipCoin = Art.Clip("coin");

            // The animal starts on row 0 in the middle column.
            var animal = Kit.Go("Animal");
            controller.animal = animal.transform;
            controller.skelAnim = MiniKit.Spine(animal, "Idle");
            // A 1-unit sprite scaled to 3 x 1 and centred at y -0.5 spans x -1.5..1.5 and y -1..0,
            // so its top edge sits at y 0.
            Kit.Sprite("Ground", null, 0, -0.5f, 0, 3, 1);

            // At z 20 the sky is further from the camera (at z -10) than the play objects at z 0.
            var sky = Kit.Sprite("Sky", null, 0, 0, 20);
            controller.transformSky = sky.transform;
            controller.matSky = new Material(Shader.Find("Sky"));
            controller.skyGradient = new Gradient();

            // Platforms: [0] normal, [1] and [2] collapsing, [3] fake.
            controller.prefabsPlatform = new[]
            {
                Platform("Platform", 0, false),
                Platform("PlatformCollapsing", 3, false),
                Platform("PlatformCollapsingFast", 1.5f, false),
                Platform("PlatformFake", 0, true),
            };
            // The world coin uses a SpriteRenderer, while the coin effect below is a UI Image
            // carrying the same Coin component as the basketball scene's coin.
            var coin = Kit.Prefab("Coin");
            coin.AddComponent<SpriteRenderer>().sprite = Art.Sprite("coin");
            coin.AddComponent<JumperCoinV2>();
            controller.prefabCoin = coin;
            var gift = Kit.Prefab("Gift");
            gift.AddComponent<SpriteRenderer>().sprite = Art.Sprite("gift");
            gift.AddComponent<JumperEffectV2>();
            controller.prefabGiftBox = gift;
            var giftFX = Kit.Prefab("GiftFX");
            giftFX.AddComponent<SpriteRenderer>().sprite = Art.Sprite("gift_fx");
            giftFX.AddComponent<DestroySelf>();
            controller.prefabFXGiftBox = giftFX;
            var coinFX = Kit.Prefab("CoinFX");
            coinFX.AddComponent<Image>().sprite = Art.Sprite("coin");
            coinFX.AddComponent<Coin>();
            controller.prefabFXCoin = coinFX;
            var checkpoint = Kit.Prefab("Checkpoint");
            Kit.Go("Text", checkpoint.transform).AddComponent<TextMesh>();
            controller.prefabCheckpoint = checkpoint;

            // The UI, in screen pixels.
            var ui = canvasObject.transform;
            controller.textScore = MiniKit.Text("Score", ui, 960, 1000, "0");
            controller.textStartGame = MiniKit.Text("TapToStart", ui, 960, 700, "Tap to start").gameObject;
            // The left and right pads are plain Images with no Button component; only their tags
            // tell them apart.
            controller.btnLeft = MiniKit.Image("Left", ui, 150, 150, 200, 200).gameObject;
            controller.btnLeft.tag = "Left";
            controller.btnRight = MiniKit.Image("Right", ui, 1770, 150, 200, 200).gameObject;
            controller.btnRight.tag = "Right";
            controller.backButton = MiniKit.Button("BackButton", ui, 100, 980, controller.Back).gameObject;
            // The progress holder sits at the right edge of the screen, with a bar 40 pixels wide
            // and 600 tall.
            var progress = Kit.Go("Progress", ui, 1850, 300);
            controller.uiProgress = progress;
            controller.rectProgress = MiniKit.Image("ProgressBar", progress.transform, 0, 0, 40, 600).rectTransform;
            controller.rectAnimal = MiniKit.Image("ProgressAnimal", progress.transform, 0, 0, 60, 60).rectTransform;
            controller.rectGiftBox = MiniKit.Image("ProgressGift", progress.transform, 0, 0, 60, 60).rectTransform;

            var coinsBar = Kit.Go("CoinsBar", ui, 1700, 1000).AddComponent<CoinsBar>();
            coinsBar.text = MiniKit.Text("Coins", coinsBar.transform, 0, 0, "0");
            controller.coinsBar = coinsBar;

            // All three popups get the same four callbacks, and Back serves as their home action
            // as well as the back button's.
            controller.winPopUp = MiniKit.Popup("WinPopUp", ui, Popups.Win, controller.ShowAd, controller.UserHideWatchAddPopUp, controller.Restart, controller.Back);
            controller.losePopUp = MiniKit.Popup("LosePopUp", ui, Popups.Lose, controller.ShowAd, controller.UserHideWatchAddPopUp, controller.Restart, controller.Back);
            controller.watchAdPopUp = MiniKit.Popup("WatchAdPopUp", ui, Popups.WatchAdToContinue, controller.ShowAd, controller.UserHideWatchAddPopUp, controller.Restart, controller.Back);

            controller.imgFade = MiniKit.Image("Fade", ui, 960, 540, 1920, 1080);
            controller.imgFade.raycastTarget = false;
        }

        /// <summary>
        /// A positive collapseTime makes a collapsing platform with three pieces; zero makes a
        /// whole one. For example, the fake platform has a collapseTime of 0, so isCollapsing is
        /// false and brokenParts is empty.
        /// </summary>
        private static GameObject Platform(string name, float collapseTime, bool fake)
        {
            var prefab = Kit.Prefab(name);
            var platform = prefab.AddComponent<JumperPlatformV2>();
            platform.spriteRend = prefab.AddComponent<SpriteRenderer>();
            platform.spriteRend.sprite = Art.Sprite(name);
            platform.isFake = fake;
            platform.isCollapsing = collapseTime > 0;
            platform.collapseTime = collapseTime;
            var parts = new List<Rigidbody2D>();
            // Because the loop condition checks collapseTime, the loop never runs when
            // collapseTime is 0.
            for (int i = 0; collapseTime > 0 && i < 3; i++)
            {
                // The pieces sit at local x -1, 0 and 1, one unit apart and centred on the
                // platform.
                var part = Kit.Go("Part" + i, prefab.transform, i - 1, 0);
                part.AddComponent<SpriteRenderer>().sprite = Art.Sprite("platform_part");
                var body = part.AddComponent<Rigidbody2D>();
                // Being kinematic, the pieces are not moved by gravity or collisions.
                body.isKinematic = true;
                parts.Add(body);
            }
            // A platform that does not collapse gets an empty array here, never null.
            platform.brokenParts = parts.ToArray();
            return prefab;
        }
    }
}
