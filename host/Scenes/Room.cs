/*
 * Builds the main room scene in code: the cameras, sound and music, the touch dispatcher, the
 * floor and walls, and then a World object whose fields Build and its helpers fill in. Ui, Display
 * and Numbers each set one group of World fields, and Ui also creates the helper controllers and
 * links them back to the World. RoomPrefabs.Fill, RoomToys.Fill and RoomShop.Build then receive
 * the same World. Button, Image and Touchable are public because RoomPrefabs reuses them, and the
 * two tag constants must match on both sides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 1, the room: the World with its camera, floor, walls and parents, the menu and game UI
    // (coin bar, food box, milk bottle, navigation), the display items, and the prefabs of
    // RoomPrefabs. The camera (size 5 at y 2) shows world x -8.9..8.9 and y -3..7; the floor's top
    // is y 0, so an animal at world x stands at screen (960 + 108 x, 324..454). UI objects sit in
    // screen pixels (an overlay canvas), which the UI camera maps one to one.
    public static class Room
    {
        /// <summary>
        /// The floor is put on this layer and World.groundMask is built from it, so the mask is 1
        /// &lt;&lt; 8 = 256, which selects layer 8 alone.
        /// </summary>
        public const int GroundLayer = 8;
        /// <summary>
        /// Set on the adult animal's touch child in RoomPrefabs and used as the food box's
        /// TagFilter. Changing only one of the two breaks the match.
        /// </summary>
        public const string AdultTag = "AnimalTouch";
        /// <summary>
        /// Set on the newborn's touch child in RoomPrefabs and used as the milk bottle's TagFilter.
        /// The two must stay the same string.
        /// </summary>
        public const string BabyTag = "Baby";

        public static void Build()
        {
            // The framework object is ensured before anything else is built.
            MiniKit.Framework();
            var camera = Kit.Camera(5);
            camera.transform.position = new Vector3(0, 2, -10);
            var camMovement = camera.gameObject.AddComponent<CameraMovement>();
            var uiCam = Kit.Add<Camera>("UI Camera", null, 960, 540, -10);
            uiCam.orthographic = true;
            uiCam.orthographicSize = 540;
            Kit.Sounds();
            Music();
            Kit.Add<TouchController>("TouchController");

            // Centred at y -0.5 with a height of 1, so its top is at y 0. At 200 units wide it
            // reaches far past the camera's ±8.9 view on both sides.
            var floor = Kit.Add<BoxCollider>("Floor", null, 0, -0.5f, 1);
            floor.size = new Vector3(200, 1, 4);
            floor.tag = "Bottom";
            floor.gameObject.layer = GroundLayer;
            // Wall builds both walls at the same spot; only their names differ here.
            var leftWall = Wall("LeftWall");
            var rightWall = Wall("RightWall");

            var worldObject = Kit.Go("World");
            var world = worldObject.AddComponent<World>();
            var gameParent = Kit.Go("Game").transform;
            var decorateParent = Kit.Go("Decorate").transform;

            world.gameCamera = camera;
            world.camMovement = camMovement;
            world._uiCam = uiCam;
            world.gameParent = gameParent;
            world.decorateParent = decorateParent;
            // 1 << 8 = 256, the bit for the floor's layer.
            world.groundMask = 1 << GroundLayer;
            world.leftWall = leftWall;
            world.rightWall = rightWall;

            // Display and Numbers fill further World fields after the UI. RoomPrefabs.Fill runs
            // before RoomToys.Fill and RoomShop.Build, and it leaves world.prefabsToys and most of
            // world.prefabsPopup as null slots of full length.
            Ui(world);
            Display(world);
            Numbers(world);
            RoomPrefabs.Fill(world);
            RoomToys.Fill(world);
            RoomShop.Build(world);
        }

        /// <summary>
        /// Unlike MiniKit.Music, this always adds a new MusicController without checking
        /// MusicController.instance.
        /// </summary>
        private static void Music()
        {
            var go = Kit.Go("MusicController");
            var music = go.AddComponent<MusicController>();
            music.sourceMusic = go.AddComponent<AudioSource>();
            music.tracks = new[] { Art.Clip("main", 120) };
            music.basketball = new[] { Art.Clip("basketball", 120) };
            music.jumper = Art.Clip("jumper", 120);
        }

        private static Transform Wall(string name)
        {
            // The 1x10x12 box is centred at (0, 2.1, 5), so it spans y -2.9..7.1 and z -1..11.
            var wall = Kit.Add<BoxCollider>(name, null, 0, 2.1f, 5);
            wall.size = new Vector3(1, 10, 12);
            wall.tag = "Bounds";
            return wall.transform;
        }

        // The menu, the game UI and what World and its helpers reach through them.
        private static void Ui(World world)
        {
            var canvas = Kit.Add<Canvas>("Canvas");
            var c = canvas.transform;
            world.canvas = canvas;
            world._uiContainer = canvas.gameObject;

            world.uiMenu = Kit.Go("Menu", c);
            Button("Play", world.uiMenu.transform, 960, 400, world.StartGame);
            // Transform.Find matches only a direct child by name. This works because Button named
            // the new object "Play" and parented it straight under the menu.
            world.transformPlayButton = world.uiMenu.transform.Find("Play");
            // Both toggles call their World method on every value change; see Toggle below.
            world.toggleMusic = Toggle("Music", world.uiMenu.transform, 1700, 1000, world.ToggleMusic);
            world.toggleSFX = Toggle("SFX", world.uiMenu.transform, 1820, 1000, world.ToggleSFX);
            Button("Youtube", world.uiMenu.transform, 1460, 1000, world.Youtube);
            // A blank AudioMixer made with CreateInstance, not loaded from an asset.
            world.mixer = ScriptableObject.CreateInstance<UnityEngine.Audio.AudioMixer>();
            world.emergencyDebugExit = Kit.Go("EmergencyDebugExit", c);
            world.emergencyDebugExit.SetActive(false);

            var game = Kit.Go("GameUI", c);
            // GameUI starts hidden while the menu shows. The decorate UI, the games image, the
            // games list and the shop also start hidden.
            game.SetActive(false);
            world.uiGame = game;
            var g = game.transform;
            Button("Back", g, 80, 1000, world.Back);
            world.uiNoDecorate = Kit.Go("NoDecorate", g);
            // Both decorate buttons sit at (80, 150) and call DecorateMode. One lives under
            // NoDecorate and the other under DecorateUI, which starts hidden, so at first only
            // Decorate is visible.
            Button("Decorate", world.uiNoDecorate.transform, 80, 150, world.DecorateMode);
            world.uiDecorate = Kit.Go("DecorateUI", g);
            Button("DecorateDone", world.uiDecorate.transform, 80, 150, world.DecorateMode);
            world.uiDecorate.SetActive(false);

            world.uiGames = Image("Games", g, 300, 1000).gameObject;
            world.uiGames.SetActive(false);
            world.uiGamesList = Kit.Go("GamesList", c);
            world.uiGamesList.SetActive(false);
            world.uiShop = Kit.Go("Shop", c);
            world.uiShop.SetActive(false);
            // ShopButton is just a placed empty object under NoDecorate, so it hides together with
            // the rest of the non-decorate UI.
            world.uiShopButton = Kit.Go("ShopButton", world.uiNoDecorate.transform, 1820, 880).transform;
            // An empty array, so there are no purchase entries to list.
            world.shopItemsIAP = new ShopItemData[0];

            CoinsBar(world, g);
            Items(world, g);
            // NavLeft at x 60 gets speed -10 and NavRight at x 1860 gets 10. The sign is the only
            // difference in behaviour between them.
            Navigation(g, "NavLeft", 60, -10);
            Navigation(g, "NavRight", 1860, 10);

            // Fade is added after the other canvas children, so it draws over them, and with
            // raycastTarget off it never stops a click. IapFade keeps its raycast target but
            // starts inactive.
            var fade = Image("Fade", c, 960, 540);
            fade.raycastTarget = false;
            world.imgFade = fade;
            world.IapFade = Image("IapFade", c, 960, 540);
            world.IapFade.gameObject.SetActive(false);

            var helpers = Kit.Go("Controllers");
            // The three controllers share one object. The games manager's shopNotification is the
            // same object as the shop's notification, not a second one.
            var shop = helpers.AddComponent<ShopController>();
            shop.newItemNotification = Notification("ShopNotification", g, 1820, 760);
            var games = helpers.AddComponent<GamesManager>();
            games.lockDataIAP = new LockedGames[0];
            games.gamesNotification = Notification("GamesNotification", g, 300, 880);
            games.shopNotification = shop.newItemNotification;
            world.shopController = shop;
            world.gamesManager = games;
            world.panelAd = helpers.AddComponent<CalneNor.PanelAdController>();
        }

        private static void CoinsBar(World world, Transform parent)
        {
            var bar = Kit.Add<CoinsBar>("CoinsBar", parent, 1500, 1000);
            // The image is created first so that it is child 0, which GetChild(0) below relies on.
            // If CoinsText came first, child 0 would hold a Text, and GetComponent<Image> would
            // return null.
            Image("CoinsBarImage", bar.transform, 0, 0);
            bar.text = Kit.Add<Text>("CoinsText", bar.transform, 40, 0);
            bar.text.text = "0";
            bar.lerpColor = bar.gameObject.AddComponent<LerpColor>();
            bar.lerpColor.image = bar.transform.GetChild(0).GetComponent<Image>();
            bar.lerpScale = bar.gameObject.AddComponent<LerpScale>();
            // AddCoins sits 150 pixels to the right of the bar's centre and opens the World's
            // video-for-coins popup.
            bar.addCoinsButton = Button("AddCoins", bar.transform, 150, 0, world.OpenWatchAdGetCoinsPopUp);
            world._coinsBar = bar;
        }

        // The food box and the milk bottle, dragged in screen pixels.
        private static void Items(World world, Transform parent)
        {
            // Kit.Add places UI in screen pixels, so the 150x150 collider from Touchable is a
            // 150-pixel square around the box at (1750, 150).
            var box = Image("FoodBox", parent, 1750, 150);
            var food = box.gameObject.AddComponent<ItemFoodBox>();
            food.TagFilter = AdultTag;
            food.img = box;
            Touchable(box.gameObject, TouchableTypes.Item, 150, 150).itemBehaviour = food;
            world.uiFoodBox = food;

            var image = Image("MilkBottle", parent, 1550, 150);
            var bottle = image.gameObject.AddComponent<ItemMilkBottle>();
            bottle.TagFilter = BabyTag;
            bottle.img = image;
            // img and image both refer to the same Image.
            bottle.image = image;
            // The Animator gets no controller here, and the attention clip is a blank clip
            // carrying only its name.
            bottle.animator = image.gameObject.AddComponent<Animator>();
            bottle.attentionAnim = new AnimationClip { name = "MilkBottleAttention" };
            Touchable(image.gameObject, TouchableTypes.Item, 150, 150).itemBehaviour = bottle;
            world.uiMilkBottle = bottle;
        }

        private static void Navigation(Transform parent, string name, float x, float speed)
        {
            // Room's Image gives no size, so each arrow's on-screen extent comes from its 120x200
            // collider and its sprite.
            var image = Image(name, parent, x, 540);
            var nav = image.gameObject.AddComponent<NavBtn>();
            nav.speed = speed;
            Touchable(image.gameObject, TouchableTypes.Navigation, 120, 200).navigation = nav;
        }

        // The room's back wall: display items for the level gifts, trophies and paintings.
        private static void Display(World world)
        {
            var display = Kit.Go("ItemsDisplay");
            var items = display.AddComponent<ItemsDisplay>();
            // With sort off and sortedObjects empty, gameObjects is used in the order it was
            // built.
            items.sort = false;
            items.gameObjects = new GameObject[World.toyCount];
            items.sortedObjects = new GameObject[0];
            for (int i = 0; i < items.gameObjects.Length; i++)
            {
                // Item i stands at x -5 + 2i, y 2.5, z 4: items 0, 1 and 2 at -5, -3 and -1, and
                // so on for World.toyCount items.
                items.gameObjects[i] = Kit.Sprite("Item" + i, display.transform, -5 + 2 * i, 2.5f, 4).gameObject;
            }

            var shelf = Kit.Go("Trophies");
            var trophies = shelf.AddComponent<Trophies>();
            // The shelf is at x -14 and the trophies at x -12 - i (-12 down to -16), all left of
            // the starting view's -8.9 edge. The shelf and every trophy start inactive.
            trophies.shelf = Kit.Sprite("Shelf", shelf.transform, -14, 3, 4, 5, 0.2f).gameObject;
            trophies.shelf.SetActive(false);
            trophies.trophies = new GameObject[5];
            for (int i = 0; i < trophies.trophies.Length; i++)
            {
                trophies.trophies[i] = Kit.Sprite("Trophy" + i, shelf.transform, -12 - i, 3.5f, 4).gameObject;
                trophies.trophies[i].SetActive(false);
            }
            world.trophies = trophies;

            var wall = Kit.Go("Paintings");
            world.paintings = new Painting[4];
            for (int i = 0; i < world.paintings.Length; i++)
            {
                // Four paintings at x -6, -2, 2 and 6. Each has pictureIndex equal to its slot and
                // a Picture child whose renderer gets its own new Standard material.
                var painting = Kit.Add<Painting>("Painting" + i, wall.transform, -6 + 4 * i, 4.5f, 4.5f);
                painting.pictureIndex = i;
                painting.scale = 0.5f;
                painting.rend = Kit.Add<MeshRenderer>("Picture", painting.transform);
                painting.rend.material = new Material(Shader.Find("Standard"));
                world.paintings[i] = painting;
            }
            world.decorations = new System.Collections.Generic.List<Decoration>();
        }

        // Timers and counts World reads by animal id or type.
        private static void Numbers(World world)
        {
            // animalIds[i] = i for each AnimalTypes name, so an id and its enum index coincide.
            int types = Enum.GetNames(typeof(AnimalTypes)).Length;
            world.animalIds = new int[types];
            for (int i = 0; i < types; i++)
            {
                world.animalIds[i] = i;
            }
            // 64 slots. Slot 0 has an egg-hatch timer of 3 and every other slot 60; each slot pays
            // 5 coins after sleep.
            const int ids = 64;
            world.timersEggHatch = new float[ids];
            world.coinsAfterSleep = new int[ids];
            for (int i = 0; i < ids; i++)
            {
                world.timersEggHatch[i] = i == 0 ? 3 : 60;
                world.coinsAfterSleep[i] = 5;
            }
            // Egg spots alternate outward from the centre in steps of 3.
            world.eggPositions = new float[] { 0, -3, 3, -6, 6, -9, 9 };
            // A single ease-in-out curve from (0, 0) to (1, 1).
            world.animationCurves = new[] { AnimationCurve.EaseInOut(0, 0, 1, 1) };
        }

        // A UI button that calls the given World method, as the inspector's OnClick list does.
        public static UnityEngine.UI.Button Button(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction call)
        {
            // Unlike MiniKit.Button this gives no size. The object is named after its art through
            // Image.
            var image = Image(name, parent, x, y);
            var button = image.gameObject.AddComponent<UnityEngine.UI.Button>();
            button.onClick.AddListener(call);
            return button;
        }

        public static Toggle Toggle(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction call)
        {
            var image = Image(name, parent, x, y);
            var toggle = image.gameObject.AddComponent<Toggle>();
            // The toggle's new bool is dropped; the World method is called on every change,
            // whichever way the toggle went.
            toggle.onValueChanged.AddListener(_ => call());
            return toggle;
        }

        // An image at the given pixel position within its parent.
        public static Image Image(string name, Transform parent, float x, float y)
        {
            var image = Kit.Add<Image>(name, parent, x, y);
            // The sprite is looked up by the object's name, so art and object names must agree.
            image.sprite = Art.Sprite(name);
            return image;
        }

        // A Touchable with a box collider of the given size on the object.
        public static Touchable Touchable(GameObject go, TouchableTypes type, float w, float h)
        {
            // The size is in the object's local units. That means pixels for the UI items here,
            // while for trash a 1x1 box under a 0.6 scale covers 0.6 world units.
            var collider = go.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(w, h);
            var touchable = go.AddComponent<Touchable>();
            touchable.type = type;
            touchable.myCollider = collider;
            return touchable;
        }

        private static NewItemNotification Notification(string name, Transform parent, float x, float y)
        {
            var go = Kit.Go(name, parent, x, y);
            var notification = go.AddComponent<NewItemNotification>();
            // objGroup is the notification's own object, and the Placeholder image is its child.
            notification.objGroup = go;
            notification.placeholder = Kit.Add<Image>("Placeholder", go.transform);
            notification.lerpScale = go.AddComponent<LerpScale>();
            return notification;
        }
    }
}
