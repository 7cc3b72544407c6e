/*
 * Builds Scene 1's shop, ad popups, matching machine, scheme, games list, settings and spawn
 * panel, and stores each piece in a World field. Build is the only entry point and runs the
 * builders in a fixed order. The machine prefab must exist before SpawnPanel reads it into the
 * last spawn entry. The static Pairs table is the single source for the machine's hint data, the
 * scheme's combinations and the scheme popup's rows, so an added row shows up in all three. Shop
 * tiles and game cards are laid out on a grid from their index.
 */
using System.Collections.Generic;
using CalneNor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 1's shop, ad popups, matching machine, games list and settings: the shop's tiles and
    // the unlock-all offer, the popup prefabs World.CreatePopup makes, the machine prefab with its
    // pods, buttons, timer and hint, the scheme popup, the games list, the privacy policy and the
    // one-time reward; the spawn panel (World.ShopFake) with a button per toy, bed and the machine.
    // The shop sells eggs by ShopItem name; the unlock-all eggs (Deer...) are claimed, never bought.
    public static class RoomShop
    {
        // Breeding pairs: result, parent, parent (the scheme, the hints and the machine share them).
        private static readonly AnimalTypes[,] Pairs =
        {
            { AnimalTypes.sheep, AnimalTypes.cat, AnimalTypes.puppy },
            { AnimalTypes.deer, AnimalTypes.cat, AnimalTypes.cow },
            { AnimalTypes.zebra, AnimalTypes.horse, AnimalTypes.puppy },
            { AnimalTypes.unicorn, AnimalTypes.horse, AnimalTypes.bunny },
            { AnimalTypes.dragon, AnimalTypes.elephant, AnimalTypes.panda },
        };

        /// <summary>
        /// Popups needs world.prefabsPopup to already hold a BonusCoins prefab, because it only
        /// adds a button to that entry.
        /// </summary>
        public static void Build(World world)
        {
            // This runs first because SpawnPanel's machine entry copies
            // world.prefabMatchingMachine. If it ran after SpawnPanel, that entry would get
            // whatever the field held before.
            world.prefabMatchingMachine = Machine();
            Shop(world);
            Popups(world);
            Scheme(world);
            Games(world);
            Settings(world);
            SpawnPanel(world);
        }

        // The shop panel: a tile per ShopItemData, the unlock-all offer and restore, and the shop
        // button of the game UI.
        private static void Shop(World world)
        {
            var shop = world.uiShop.transform;
            var controller = world.shopController;
            var popup = shop.gameObject.AddComponent<PopupController>();
            // The global:: prefix is needed because inside RoomShop the bare name Popups resolves
            // to the private Popups method, not to the enum.
            popup.popupType = global::Popups.Shop;
            popup.animateIn = false;
            Room.Button("ShopClose", shop, 1820, 1000, popup.Close);
            var open = world.uiShopButton.gameObject;
            open.AddComponent<Image>().sprite = Art.Sprite("ShopButton");
            // The open button is wired directly to world.Shop. Closing goes through the
            // PopupController's Close.
            open.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(world.Shop);

            // The index argument sets the grid cell: the column is index % 7 and the row is index
            // / 7. The fourteen entries therefore make two rows of seven, bought eggs in the first
            // row and claimed eggs in the second. Prices rise by 50 from 100 to 450.
            var items = new List<ShopItemData>
            {
                Egg(shop, 0, "Puppy", AnimalTypes.puppy, 100, controller.BuyPuppy, world),
                Egg(shop, 1, "Elephant", AnimalTypes.elephant, 150, controller.BuyElephant, world),
                Egg(shop, 2, "Cow", AnimalTypes.cow, 200, controller.BuyCow, world),
                Egg(shop, 3, "Horse", AnimalTypes.horse, 250, controller.BuyHorse, world),
                Egg(shop, 4, "Bunny", AnimalTypes.bunny, 300, controller.BuyBunny, world),
                Egg(shop, 5, "Panda", AnimalTypes.panda, 350, controller.BuyPanda, world),
                Egg(shop, 6, "Bear", AnimalTypes.bear, 400, controller.BuyBear, world),
                Egg(shop, 7, "Boar", AnimalTypes.boar, 450, controller.BuyBoar, world),
                Claim(shop, 8, "Deer", AnimalTypes.deer, controller.ClaimDeer, world),
                Claim(shop, 9, "Zebra", AnimalTypes.zebra, controller.ClaimZebra, world),
                Claim(shop, 10, "Sheep", AnimalTypes.sheep, controller.ClaimSheep, world),
                Claim(shop, 11, "Unicorn", AnimalTypes.unicorn, controller.ClaimUnicorn, world),
                Claim(shop, 12, "Dragon", AnimalTypes.dragon, controller.ClaimDragon, world),
                Claim(shop, 13, "UniCat", AnimalTypes.unicat, controller.ClaimUniCat, world),
            };
            // The array keeps the list order, so entry i matches the tile built with index i.
            world.shopItems = items.ToArray();

            // A single Purchaser backs both the unlock-all button and the restore button below it.
            var purchaser = Kit.Add<Purchaser>("Purchaser");
            var unlock = Room.Button("UnlockAll", shop, 300, 120, purchaser.BuyUnlockAll);
            var iap = unlock.gameObject.AddComponent<IAPItem>();
            // The price Text and the particles are children of the unlock button, so they move and
            // hide with it.
            iap.price = Kit.Add<Text>("UnlockAllPrice", unlock.transform);
            iap.lerpColor = unlock.gameObject.AddComponent<LerpColor>();
            iap.lerpColor.image = unlock.GetComponent<Image>();
            world.IAPobject = iap;
            world.restorePurchase = Room.Button("RestorePurchase", shop, 600, 120, purchaser.RestorePurchases).gameObject;
            world.iapShopParticles = Kit.Add<ParticleSystem>("IapParticles", unlock.transform).gameObject;
        }

        // A tile: child 0 / child 0 the preview Image of the animal, the last child the price button
        // (a UI Button with a LerpScale, its Text last), which buys by name.
        private static ShopItemData Egg(Transform shop, int index, string name, AnimalTypes type, int price, UnityAction buy, World world)
        {
            // Sprites are looked up by the enum's name, while tile and button names use the
            // display name. For example, "Puppy" with AnimalTypes.puppy gives the tile "TilePuppy"
            // and the egg sprite "egg_puppy".
            string look = type.ToString();
            var spawn = new SpawnData { name = name, spawnType = SpawnType.Animal, prefab = world.prefabAnimalBaby, animalType = type };
            var tile = Kit.Go("Tile" + name, shop);
            // Worked example: index 5 gives x = 200 + 220 * 5 = 1300 and y = 800 - 300 * 0 = 800.
            // Index 7 wraps to x = 200 and y = 500.
            float x = 200 + 220 * (index % 7);
            float y = 800 - 300 * (index / 7);
            var frame = Kit.Go("Frame", tile.transform);
            // The preview goes under an extra Frame object so that it sits at child 0 of child 0,
            // the path the tile layout relies on.
            Room.Image(look, frame.transform, x, y);
            // The buy button sits 110 units below the preview and calls the controller method
            // passed in.
            var button = Room.Button("Buy" + name, tile.transform, x, y - 110, buy);
            button.gameObject.AddComponent<LerpScale>();
            Kit.Add<Text>("Price", button.transform);
            // Only bought eggs set canPurchase and a price. Claimed eggs get neither.
            return new ShopItemData { name = name, price = price, canPurchase = true, uiGO = tile, spawnData = spawn, egg = Art.Sprite("egg_" + look) };
        }

        // An unlock-all egg: its claim button, then a last child with no price button.
        private static ShopItemData Claim(Transform shop, int index, string name, AnimalTypes type, UnityAction claim, World world)
        {
            var tile = Kit.Go("Tile" + name, shop);
            // This uses the same grid formula as Egg. Claimed indices 8 to 13 fill the second row:
            // index 8 gives x = 420, y = 500, and index 13 gives x = 1520.
            float x = 200 + 220 * (index % 7);
            float y = 800 - 300 * (index / 7);
            var frame = Kit.Go("Frame", tile.transform);
            Room.Image(type.ToString(), frame.transform, x, y);
            Room.Button("Claim" + name, tile.transform, x, y - 110, claim);
            // The empty NoPrice object is added last so that the tile's last child is not a price
            // button, which keeps claimed tiles distinct from bought ones.
            Kit.Go("NoPrice", tile.transform);
            var spawn = new SpawnData { name = name, spawnType = SpawnType.Animal, prefab = world.prefabAnimalBaby, animalType = type };
            // Concatenating "egg_" with the enum uses its name, so the egg sprite follows the same
            // naming as in Egg. iapPurchase marks the tile as unlocked by the purchase, with no
            // price.
            return new ShopItemData { name = name, iapPurchase = true, uiGO = tile, spawnData = spawn, egg = Art.Sprite("egg_" + type) };
        }

        // The ad popups World.CreatePopup instantiates under the canvas: watch a video for coins
        // (4), to speed up an egg (2) or to skip the machine's wait (1).
        private static void Popups(World world)
        {
            // Each prefab is stored at the slot given by its enum value cast to int, so the array
            // must be long enough for every Popups value used here.
            world.prefabsPopup[(int)global::Popups.WatchAdGetCoins] = Popup("WatchAdGetCoinsPopup", global::Popups.WatchAdGetCoins);
            world.prefabsPopup[(int)global::Popups.AdToSkipMatching] = Popup("AdToSkipMatchingPopup", global::Popups.AdToSkipMatching);
            // The egg-speed popup starts from the shared Popup layout and then gets a SpeedUpTimer
            // with two timer canvases, at x = -200 and x = 200.
            var speed = Popup("AdSkipEggHatchingPopup", global::Popups.AdSkipEggHatching);
            var popup = speed.GetComponent<PopupController>();
            popup.speedUp = speed.AddComponent<SpeedUpTimer>();
            popup.speedUp.timer = TimerCanvas("TimeLeft", speed.transform, -200);
            popup.speedUp.timerSpeedUp = TimerCanvas("TimeLeftSpeedUp", speed.transform, 200);
            world.prefabsPopup[(int)global::Popups.AdSkipEggHatching] = speed;
            // BonusCoins is not built here. Its existing prefab only receives a WatchAd button at
            // (0, -160), wired to that prefab's own PopupController.ButtonPress.
            var bonus = world.prefabsPopup[(int)global::Popups.BonusCoins];
            Room.Button("WatchAd", bonus.transform, 0, -160, bonus.GetComponent<PopupController>().ButtonPress);
        }

        /// <summary>
        /// Every ad popup shares this layout: a root at (960, 540), a panel image, a WatchAd button
        /// that calls ButtonPress and a close button at the top right that calls Close.
        /// </summary>
        private static GameObject Popup(string name, global::Popups type)
        {
            var root = Kit.Prefab(name);
            root.transform.localPosition = new Vector3(960, 540, 0);
            var popup = root.AddComponent<PopupController>();
            popup.popupType = type;
            Room.Image("PopupPanel", root.transform, 0, 0);
            Room.Button("WatchAd", root.transform, 0, -160, popup.ButtonPress);
            Room.Button("ClosePopup", root.transform, 340, 220, popup.Close);
            return root;
        }

        /// <summary>
        /// The method shares its name with the TimerCanvas type. The generic argument still
        /// resolves to the type. The Text sits 60 units above the canvas, and the Progress image's
        /// transform is the masked progress bar.
        /// </summary>
        private static TimerCanvas TimerCanvas(string name, Transform parent, float x)
        {
            var canvas = Kit.Add<TimerCanvas>(name, parent, x, -40);
            canvas.timeLeft = Kit.Add<Text>("Time", canvas.transform, 0, 60);
            canvas.maskedProgress = Room.Image("Progress", canvas.transform, 0, 0).transform;
            return canvas;
        }

        // The matching machine: Spine look with the "eggs" slot, two pods, the start and scheme
        // buttons, the working timer (two levels down, as Timer.Awake moves it up; built hidden, as
        // nothing shows it), the hint popup over it and a touch body for decorate mode.
        private static GameObject Machine()
        {
            var root = Kit.Prefab("MatchingMachine");
            var machine = root.AddComponent<Machine>();
            var spineGo = Kit.Go("MachineSpine", root.transform);
            spineGo.AddComponent<MeshRenderer>();
            machine.machineSpineObj = spineGo.AddComponent<SkeletonAnimation>();
            machine.machineSpineObj.skeletonDataAsset = new SkeletonDataAsset { name = "machine" };
            // The five machine animations are fetched by name through RoomPrefabs.Anim and kept on
            // the Machine, one per state field.
            machine.machineIdle = RoomPrefabs.Anim("MachineIdle");
            machine.machineIdleQuestionMark = RoomPrefabs.Anim("MachineIdleQuestionMark");
            machine.machineCorrect = RoomPrefabs.Anim("MachineCorrect");
            machine.machineWrong = RoomPrefabs.Anim("MachineWrong");
            machine.machineProcessing = RoomPrefabs.Anim("MachineProcessing");
            // The two pods sit mirrored at x = -1.5 and x = 1.5, level with each other.
            machine.pod1Snap = Pod("pod1_snap", root.transform, -1.5f);
            machine.pod2Snap = Pod("pod2_snap", root.transform, 1.5f);
            machine.transformClouds = Kit.Go("Clouds", root.transform, 0, 3, 0).transform;

            // The start button is at y = 0.4 and the scheme button at y = 1.2, both at z = -0.2,
            // while the pods are at z = -0.1.
            var start = Kit.Sprite("StartButton", root.transform, 0, 0.4f, -0.2f, 0.6f, 0.6f).gameObject;
            var startButton = start.AddComponent<ButtonMachineStart>();
            // Only the start button gets a reference to the machine. The scheme button is created
            // without one.
            startButton.machine = machine;
            TouchButton(start, startButton);
            var scheme = Kit.Sprite("SchemeButton", root.transform, 0, 1.2f, -0.2f, 0.6f, 0.6f).gameObject;
            TouchButton(scheme, scheme.AddComponent<ButtonMachineScheme>());

            // The timer holder sits 2.6 up, between the body at 2 and the hint at 4.
            machine.timer = Timer(Kit.Go("TimerHolder", root.transform, 0, 2.6f, -0.2f).transform);
            machine.timer.matchingTimer = true;
            machine.timer.Hide();

            // The Body is the machine's touch area, 2 by 0.6, at y = 2. The Decoratable reuses
            // this Touchable and carries SpawnType.MatchingMachine, the same type SpawnPanel gives
            // the machine's spawn entry.
            var body = Kit.Go("Body", root.transform, 0, 2, 0);
            var touchable = Room.Touchable(body, TouchableTypes.MatchingMachine, 2, 0.6f);
            touchable.machine = machine;
            var decoratable = root.AddComponent<Decoratable>();
            decoratable.spawnType = SpawnType.MatchingMachine;
            decoratable.touchable = touchable;

            machine.matchingHint = Hint(root.transform);
            return root;
        }

        private static Transform Pod(string name, Transform parent, float x)
        {
            var pod = Kit.Sprite(name, parent, x, 0.6f, -0.1f, 1, 1.2f).gameObject;
            // The tag lets code find pods by tag. The 1 by 1 BoxCollider2D makes each pod hittable
            // by 2D physics.
            pod.tag = "MachinePod";
            pod.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
            return pod.transform;
        }

        /// <summary>
        /// This is the global-namespace Button type, not UnityEngine.UI.Button. The Touchable is 1
        /// by 1 and stores the component so that a touch reaches it.
        /// </summary>
        private static void TouchButton(GameObject go, global::Button button)
        {
            Room.Touchable(go, TouchableTypes.Button, 1, 1).button = button;
        }

        private static Timer Timer(Transform parent)
        {
            var go = Kit.Go("Timer", parent);
            var timer = go.AddComponent<Timer>();
            // The TextMeshPro gets its MeshRenderer added first, on its own child object.
            var text = Kit.Go("Text", go.transform);
            text.AddComponent<MeshRenderer>();
            timer.timerText = text.AddComponent<TMPro.TextMeshPro>();
            // The box is drawn at z = 0.01, just behind the text at z = 0, and is kept on
            // timer.box.
            timer.box = Kit.Sprite("TimerBox", go.transform, 0, 0, 0.01f, 1.25f, 0.8f).gameObject;
            // The bar sits 0.3 below the text. Its Progress sprite starts 1 wide and 0.1 tall, and
            // its transform is what the timer holds as progressBar.
            var bar = Kit.Go("Bar", go.transform, 0, -0.3f, 0);
            timer.progressBar = Kit.Sprite("Progress", bar.transform, 0, 0, 0, 1, 0.1f).transform;
            return timer;
        }

        // The hint over the machine: two parents and the result, from the same pairs.
        private static PopupMatchingHint Hint(Transform parent)
        {
            var go = Kit.Go("MatchingHint", parent, 0, 4, -0.2f);
            var hint = go.AddComponent<PopupMatchingHint>();
            var shown = go.AddComponent<MatchingHintObject>();
            // The sprites are laid out left to right as first parent, second parent and result, at
            // x = -1, 0 and 1.
            shown.animal1 = Kit.Add<SpriteRenderer>("HintAnimal1", go.transform, -1, 0, 0);
            shown.animal2 = Kit.Add<SpriteRenderer>("HintAnimal2", go.transform, 0, 0, 0);
            shown.result = Kit.Add<SpriteRenderer>("HintResult", go.transform, 1, 0, 0);
            hint.hintObject = shown;
            // There is one HintData per Pairs row. For example, row 1 yields result deer from cat
            // and cow, with sprites "deer", "cat", "cow", "egg_cat" and "egg_cow".
            hint.hintData = new HintData[Pairs.GetLength(0)];
            for (int i = 0; i < hint.hintData.Length; i++)
            {
                hint.hintData[i] = new HintData
                {
                    result = Pairs[i, 0],
                    type1 = Pairs[i, 1],
                    type2 = Pairs[i, 2],
                    resultVisual = Art.Sprite(Pairs[i, 0].ToString()),
                    animal1Visual = Art.Sprite(Pairs[i, 1].ToString()),
                    animal2Visual = Art.Sprite(Pairs[i, 2].ToString()),
                    animal1EggVisual = Art.Sprite("egg_" + Pairs[i, 1]),
                    animal2EggVisual = Art.Sprite("egg_" + Pairs[i, 2]),
                };
            }
            // The IAP hint list is empty. selectedHintData is the same array object as hintData,
            // not a copy, so a change to one shows in the other.
            hint.hintDataIAP = new HintData[0];
            hint.selectedHintData = hint.hintData;
            return hint;
        }

        // The breeding scheme and the popup listing it (active at load, so its Start hides it).
        private static void Scheme(World world)
        {
            var scheme = Kit.Add<MatchingScheme>("MatchingScheme");
            int n = Pairs.GetLength(0);
            scheme.combinations = new AnimalCombination[n];
            for (int i = 0; i < n; i++)
            {
                // Each combination is named after its result animal. Row 0, for example, gives
                // "sheep", bred from cat and puppy.
                scheme.combinations[i] = new AnimalCombination { name = Pairs[i, 0].ToString(), resultType = Pairs[i, 0], type1 = Pairs[i, 1], type2 = Pairs[i, 2] };
            }
            // No IAP combinations are defined, so only the five Pairs rows appear in the scheme.
            scheme.IAPcombinations = new AnimalCombination[0];

            var popup = Kit.Add<PopupMatchingScheme>("SchemePopup", world.canvas.transform);
            // The close button calls popup.Hide, the same method the existing comment says Start
            // uses to hide the popup.
            Room.Button("SchemeClose", popup.transform, 1500, 900, popup.Hide);
            var data = new SkeletonDataAsset { name = "animals_ui" };
            popup.items = new DisplayMatchingSchemeListItem[n];
            for (int i = 0; i < n; i++)
            {
                // Rows are centred at x = 960 and step down 150 units from y = 850, so row 4 lands
                // at y = 250.
                var row = Room.Image("SchemeRow" + i, popup.transform, 960, 850 - 150 * i);
                var item = row.gameObject.AddComponent<DisplayMatchingSchemeListItem>();
                item.type1 = Pairs[i, 1];
                item.type2 = Pairs[i, 2];
                item.result = Pairs[i, 0];
                // All three SkeletonGraphics in every row share one "animals_ui" data asset. The
                // row's type fields, not separate assets, tell them apart.
                item.spineObject1 = Graphic("Parent1", row.transform, data);
                item.spineObject2 = Graphic("Parent2", row.transform, data);
                item.spineResult = Graphic("Result", row.transform, data);
                popup.items[i] = item;
            }
            world.machineSchemePopup = popup;
        }

        private static SkeletonGraphic Graphic(string name, Transform parent, SkeletonDataAsset data)
        {
            var graphic = Kit.Add<SkeletonGraphic>(name, parent);
            graphic.skeletonDataAsset = data;
            return graphic;
        }

        // The games button and list: a game per GamesList entry, unlocked by its lock animal.
        private static void Games(World world)
        {
            // The games button gets a UI Button whose click calls world.GamesOpen. The list closes
            // through its PopupController.
            world.uiGames.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(world.GamesOpen);
            var list = world.uiGamesList.transform;
            var popup = list.gameObject.AddComponent<PopupController>();
            popup.popupType = global::Popups.Games;
            popup.animateIn = false;
            Room.Button("GamesClose", list, 1820, 1000, popup.Close);
            var games = world.gamesManager;
            // Cards are placed at x = 360 + 400 * index, y = 540, which gives 360, 760, 1160 and
            // 1560. selectedLockData is the same array object as lockData.
            games.lockData = new[]
            {
                Game(list, 0, GamesList.Jumper, AnimalTypes.cat, world.PlayJumperV2),
                Game(list, 1, GamesList.Drawing, AnimalTypes.puppy, world.PlayDrawing),
                Game(list, 2, GamesList.Basketball, AnimalTypes.cow, world.PlayBasketball),
                Game(list, 3, GamesList.Postcard, AnimalTypes.elephant, world.PlayPostcard),
            };
            games.selectedLockData = games.lockData;
        }

        private static LockedGames Game(Transform list, int index, GamesList kind, AnimalTypes lockItem, UnityAction play)
        {
            float x = 360 + 400 * index;
            var root = Kit.Go("Game" + kind, list, x, 540);
            var game = root.AddComponent<GameListGame>();
            // Each visual part of the card gets a CanvasGroup on GameListGame: background, lock
            // animal, its egg, the play button and the locked overlay.
            game.background = Room.Image("Background" + kind, root.transform, 0, 0).gameObject.AddComponent<CanvasGroup>();
            game.animal = Room.Image(lockItem.ToString(), root.transform, 0, 60).gameObject.AddComponent<CanvasGroup>();
            // The animal and its egg are stacked at the same point, (0, 60).
            game.animalEgg = Room.Image("egg_" + lockItem, root.transform, 0, 60).gameObject.AddComponent<CanvasGroup>();
            var button = Room.Button("Play" + kind, root.transform, 0, -140, play);
            game.play = button.gameObject.AddComponent<CanvasGroup>();
            // The Locked button covers the card's origin and calls game.OnClickInactive. The
            // LerpScale and LerpColor on the root give feedback for those clicks, and the colour
            // targets the background Image.
            var locked = Room.Button("Locked" + kind, root.transform, 0, 0, game.OnClickInactive);
            game.inactiveClickHandler = locked.gameObject.AddComponent<CanvasGroup>();
            game.inactiveScaleFeedback = root.AddComponent<LerpScale>();
            game.inactiveColorFeedback = root.AddComponent<LerpColor>();
            game.inactiveColorFeedback.image = game.background.GetComponent<Image>();
            // The card sprite is named "game_" plus the GamesList name, for example
            // "game_Drawing".
            return new LockedGames { game = kind, lockItem = lockItem, displayObject = root, displaySprite = Art.Sprite("game_" + kind) };
        }

        // The menu's privacy policy (its panel picked by AppConfig.account) and the one-time
        // next-day reward of the game UI.
        private static void Settings(World world)
        {
            var menu = world.uiMenu.transform;
            Room.Button("Privacy", menu, 1580, 1000, world.PrivacyPolicy);
            var policyGo = Kit.Go("PrivacyPolicy", world.canvas.transform, 960, 540);
            // The policy panel is built inactive, so it stays hidden until something activates it.
            policyGo.SetActive(false);
            var policy = policyGo.AddComponent<PopupController>();
            policy.popupType = global::Popups.PrivacyPolicy;
            policyGo.AddComponent<ScrollRect>();
            var panels = policyGo.AddComponent<PrivacyPolicyController>();
            // The two content panels sit on top of each other at the panel's centre, and
            // PrivacyPolicyController holds both.
            panels.contentCalneNor = Room.Image("ContentCalneNor", policyGo.transform, 0, 0).gameObject;
            panels.contentTelnoDex = Room.Image("ContentTelnoDex", policyGo.transform, 0, 0).gameObject;
            var close = Room.Button("PrivacyClose", policyGo.transform, 740, 460, policy.ButtonPress);
            // A second listener is added, so a click on the close button also calls
            // world.ClosePrivacyPolicy after the ButtonPress wired by Room.Button.
            close.onClick.AddListener(world.ClosePrivacyPolicy);
            world.privacyPolicy = policy;

            var game = world.uiGame.transform;
            var panel = Kit.Go("CiriReward", world.canvas.transform, 960, 540);
            // The reward panel starts hidden. The Ciri button in the game UI activates it through
            // a lambda that captures panel.
            panel.SetActive(false);
            var reward = panel.AddComponent<Cirireward>();
            var open = Room.Button("Ciri", game, 300, 760, () => panel.SetActive(true));
            open.gameObject.AddComponent<Ciribtn>();
            reward.openciribtn = open.gameObject;
            Room.Image("CiriPanel", panel.transform, 0, 0);
            // The claim button calls reward.OnClaim, and its Text child is kept as claimtxt. The
            // ad image sits 100 units to its right, at the same height.
            reward.cliamBtn = Room.Button("CiriClaim", panel.transform, 0, -140, reward.OnClaim);
            reward.claimtxt = Kit.Add<Text>("CiriClaimText", reward.cliamBtn.transform);
            reward.adImage = Room.Image("CiriAd", panel.transform, 100, -140).gameObject;
            // Closing goes through reward.OnClose rather than simply deactivating the panel.
            Room.Button("CiriClose", panel.transform, 340, 220, reward.OnClose);
        }

        // The spawn panel World.InitShopFake fills: a button (its first child's Text the name) per
        // toy, per bed and for the machine, shown and hidden by the ShopFake button.
        private static void SpawnPanel(World world)
        {
            world.uiShopFake = Kit.Go("ShopFakePanel", world.canvas.transform);
            // The panel starts hidden. The container is a child of it at (40, 540), and its
            // RowLayout spaces entries 68 units apart.
            world.uiShopFake.SetActive(false);
            world.uiShopFakeContainer = Kit.Go("ShopFakeContainer", world.uiShopFake.transform, 40, 540).transform;
            world.uiShopFakeContainer.gameObject.AddComponent<RowLayout>().step = 68;
            // The button prefab has exactly one child, the Label Text, which is why it is the
            // first child.
            var prefab = Kit.Prefab("ShopFakeButton");
            prefab.AddComponent<Image>().sprite = Art.Sprite("ShopFakeButton");
            prefab.AddComponent<UnityEngine.UI.Button>();
            Kit.Add<Text>("Label", prefab.transform);
            world.prefabShopFakeButton = prefab;
            // The ShopFake toggle button lives in uiNoDecorate and calls world.ShopFake.
            Room.Button("ShopFake", world.uiNoDecorate.transform, 80, 280, world.ShopFake);

            var spawns = new List<SpawnData>();
            // There is one entry per ToyType value, and world.prefabsToys is indexed by each
            // value's int. The array therefore needs a slot for every value's number. Enum values
            // that share a number each produce their own entry.
            foreach (ToyType type in System.Enum.GetValues(typeof(ToyType)))
            {
                spawns.Add(new SpawnData { name = type.ToString(), spawnType = SpawnType.Toy, prefab = world.prefabsToys[(int)type], toyType = type });
            }
            for (int i = 0; i < world.prefabsBeds.Length; i++)
            {
                // Beds are named by position (Bed0, Bed1 and so on), and bedType is that same
                // index. An empty prefabsBeds adds no bed entries.
                spawns.Add(new SpawnData { name = "Bed" + i, spawnType = SpawnType.Bed, prefab = world.prefabsBeds[i], bedType = i });
            }
            spawns.Add(new SpawnData { name = "MatchingMachine", spawnType = SpawnType.MatchingMachine, prefab = world.prefabMatchingMachine });
            // The final order is toys, then beds, then the machine.
            world.spawnDataObjects = spawns.ToArray();
        }
    }
}
