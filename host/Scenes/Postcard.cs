using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 5, Postcard: three hats to buy (free, 100 and 300 coins), the coins bar with its video
    // popup, the sticker strip (eight stickers, from the sixth on locked), the hat to decorate and
    // the pets to send it to. The game camera (size 540 at (960, 540)) maps screen pixels one to
    // one onto world units, as the overlay canvas does, so the touch dispatcher finds the sticker
    // buttons and the stamps alike. The hat spans 810..1110 x 500..700; sticker i sits at
    // (200 + 150 i, 100), 100 pixels square. The draw camera's 512x384 texture covers 1600x1200
    // around the hat; the saved hat is its middle quarter, 128x96 pixels for 400x300.
    public static class Postcard
    {
        public const int Stickers = 8;
        public static readonly AnimalTypes[] Pets = { AnimalTypes.bunny, AnimalTypes.cat, AnimalTypes.cheetah };

        public static void Build()
        {
            MiniKit.Framework();
            StaleWorld();
            Kit.Sounds();
            var gameCam = Kit.Camera(540);
            gameCam.transform.position = new Vector3(960, 540, -10);
            var save = gameCam.gameObject.AddComponent<PostcardSave>();
            var drawCam = Kit.Add<Camera>("DrawCamera", null, 960, 600, -10);
            drawCam.orthographic = true;
            drawCam.orthographicSize = 600;
            drawCam.enabled = false;
            var postcardRT = new RenderTexture(512, 384, 0);
            drawCam.targetTexture = postcardRT;
            save.cam = drawCam;
            save.imageWidth = 512;
            save.imageHeight = 384;
            save.scaleFactor = 4;
            Kit.Add<TouchController>("TouchController");

            var controller = Kit.Go("PostcardController").AddComponent<PostcardController>();
            controller.gameCam = gameCam;
            controller.drawCam = drawCam;
            controller.postcardRT = postcardRT;
            controller.save = save;
            controller.displayHat = Kit.Sprite("DisplayHat", null, 960, 600, 0, 300, 200);
            controller.stickersHolder = Kit.Go("StickersHolder");

            var canvasObject = Kit.Go("Canvas");
            controller.canvas = canvasObject.AddComponent<Canvas>();
            canvasObject.AddComponent<GraphicRaycaster>();
            Kit.Go("EventSystem").AddComponent<EventSystem>();
            var ui = canvasObject.transform;

            // Hat selection and the coins bar.
            var hatSelect = Kit.Go("HatSelect", ui);
            controller.hatSelectObj = hatSelect;
            controller.hatList = new[]
            {
                Hat(HatType.Hat1, 0, hatSelect.transform, 480, controller),
                Hat(HatType.Hat2, 100, hatSelect.transform, 960, controller),
                Hat(HatType.Hat3, 300, hatSelect.transform, 1440, controller),
            };
            var coinsImage = MiniKit.Image("CoinsBar", ui, 1700, 1000, 300, 100);
            var coinsBar = coinsImage.gameObject.AddComponent<CoinsBar>();
            coinsBar.text = MiniKit.Text("Coins", coinsBar.transform, 0, 0, "0");
            coinsBar.lerpColor = coinsImage.gameObject.AddComponent<LerpColor>();
            coinsBar.lerpColor.image = coinsImage;
            coinsBar.lerpScale = coinsImage.gameObject.AddComponent<LerpScale>();
            coinsBar.addCoinsButton = MiniKit.Button("AddCoins", coinsBar.transform, 200, 0, controller.OpenWatchAdGetCoinsPopUp);
            controller.coinsBar = coinsBar;
            var coin = Kit.Prefab("Coin");
            coin.AddComponent<Image>().sprite = Art.Sprite("coin");
            coin.AddComponent<Coin>();
            controller.prefabCoin = coin;

            // Gameplay: the sticker strip and Send.
            var gamePlay = Kit.Go("Gameplay", ui);
            controller.gamePlayObj = gamePlay;
            var stickers = Kit.Go("Stickers", gamePlay.transform);
            controller.goStickers = stickers;
            var view = MiniKit.Image("StickerScroll", stickers.transform, 200, 100, 800, 120);
            view.raycastTarget = false;
            var scrollRect = view.gameObject.AddComponent<ScrollRect>();
            var content = Kit.Go("Content", view.transform).AddComponent<RectTransform>();
            content.gameObject.AddComponent<RowLayout>().step = 150;
            scrollRect.content = content;
            controller.scrollRect = scrollRect;
            controller.rectScroll = content;
            controller.stickers = content;
            controller.stickerSprites = new Sprite[Stickers];
            for (int i = 0; i < Stickers; i++)
            {
                controller.stickerSprites[i] = Art.Sprite("sticker" + i);
            }
            controller.stickerLocks = new bool[Stickers];
            controller.prefabSticker = Sticker();
            controller.prefabStickerStamp = Stamp();
            controller.btnSend = MiniKit.Button("Send", gamePlay.transform, 1800, 540, controller.Send).gameObject;

            // The pets to send the hat to.
            var sendTo = Kit.Go("SendTo", ui);
            sendTo.SetActive(false);
            controller.goSendTo = sendTo;
            controller.btnsPets = new UnityEngine.UI.Button[Pets.Length];
            for (int j = 0; j < Pets.Length; j++)
            {
                var image = MiniKit.Image("Pet" + (j + 1), sendTo.transform, 480 + 480 * j, 300, 200, 200);
                controller.btnsPets[j] = image.gameObject.AddComponent<UnityEngine.UI.Button>();
                var recipient = image.gameObject.AddComponent<PostcardRecipient>();
                recipient.img = image;
                recipient.spriteAdult = Art.Sprite(Pets[j] + "_adult");
                recipient.animalName = Pets[j].ToString();
                recipient.type = Pets[j];
            }

            controller.homeButton = MiniKit.Button("Home", ui, 100, 980, controller.Back).gameObject;
            controller.backButton = MiniKit.Button("BackButton", ui, 300, 980, controller.BackButtonClick).gameObject;

            // The video-for-coins popup, over a block that catches clicks while it is open.
            controller.inputBlock = MiniKit.Image("InputBlock", ui, 960, 540, 1920, 1080);
            var popupObject = Kit.Go("WatchAdPopup", ui, 960, 540);
            popupObject.SetActive(false);
            popupObject.AddComponent<Image>().sprite = Art.Sprite("WatchAdPopup");
            var popup = popupObject.AddComponent<PopupController>();
            popup.popupType = Popups.WatchAdGetCoins;
            popup.postcardGame = controller;
            MiniKit.Button("Watch", popupObject.transform, 0, -100, popup.ButtonPress);
            MiniKit.Button("Close", popupObject.transform, 300, 200, popup.Close);
            controller.watchAdGetCoinsPopup = popup;

            controller.imgFade = MiniKit.Image("Fade", ui, 960, 540, 1920, 1080);
            controller.imgFade.raycastTarget = false;
            controller.imgFade2 = MiniKit.Image("Fade2", ui, 960, 540, 1920, 1080);
            controller.imgFade2.raycastTarget = false;
        }

        // The room's World that a load from the room leaves behind: destroyed, its fields still
        // readable (PostcardRecipient asks it for the pets). Made only when the scene is entered
        // directly.
        private static void StaleWorld()
        {
            if (!ReferenceEquals(World.instance, null))
            {
                return;
            }
            var go = new GameObject("World");
            go.SetActive(false);
            World.instance = go.AddComponent<World>();
            Object.DestroyImmediate(go);
        }

        // A hat button with its price, calling SelectHat with its type as the inspector does.
        private static Hats Hat(HatType type, int price, Transform parent, float x, PostcardController controller)
        {
            var button = MiniKit.Button(type.ToString(), parent, x, 540, () => controller.SelectHat((int)type));
            return new Hats
            {
                type = type,
                sprite = Art.Sprite(type.ToString()),
                price = MiniKit.Text("Price", button.transform, 0, -120, ""),
                lerpScale = button.gameObject.AddComponent<LerpScale>(),
                priceCoins = price,
            };
        }

        // A sticker button: the dispatcher hands it the touch through its collider (PostcardSticker
        // adds a unit box, which the scale makes 100 pixels); its image lets a drag reach the strip.
        private static GameObject Sticker()
        {
            var prefab = Kit.Prefab("Sticker");
            prefab.AddComponent<RectTransform>();
            prefab.transform.localScale = new Vector3(100, 100, 1);
            var sticker = prefab.AddComponent<PostcardSticker>();
            sticker.img = MiniKit.Image("Image", prefab.transform, 0, 0, 100, 100);
            sticker.img.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            var lockImage = MiniKit.Image("Lock", prefab.transform, 0, 0, 40, 40);
            lockImage.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            lockImage.raycastTarget = false;
            sticker.adLock = lockImage.gameObject;
            var touchable = prefab.AddComponent<Touchable>();
            touchable.type = TouchableTypes.HatDecorationButton;
            touchable.hatDecorationButton = sticker;
            prefab.AddComponent<ScrollRectFix>();
            return prefab;
        }

        // A stamp on the hat, 100 pixels square; CreateStamp gives it its sprite and collider.
        private static GameObject Stamp()
        {
            var prefab = Kit.Prefab("Stamp");
            prefab.transform.localScale = new Vector3(100, 100, 1);
            prefab.AddComponent<SpriteRenderer>();
            var stamp = prefab.AddComponent<PostcardStamp>();
            var touchable = prefab.AddComponent<Touchable>();
            touchable.type = TouchableTypes.HatDecorationItem;
            touchable.hatDecorationItem = stamp;
            return prefab;
        }
    }
}
