/*
 * Builds the room's prefab objects in code and stores them in World fields through Fill, their
 * only entry point. Fill sets world.skeletonDataToLoad and world.matPostcard first, because Adult
 * reads both back from the World. Adult and Baby each get a thought bubble from Bubble, Baby and
 * every bed seat get countdowns from Timer, and the trash and bonus popup reuse Room.Touchable and
 * Room.Image. world.prefabsToys and world.prefabsPopup are sized by their enums; only the
 * BonusCoins popup slot is filled here.
 */
using System;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    // The room's prefabs: the adult animal, the egg and newborn, beds, gift boxes, trash, coins,
    // effects and the bonus-coins popup. Toys (by ToyType), the machine and the other popups are
    // left empty for their own builders.
    public static class RoomPrefabs
    {
        /// <summary>
        /// Becomes the egg's tapToHatchCount.
        /// </summary>
        public const int EggCracks = 3;

        public static void Fill(World world)
        {
            // These two must be set before Adult runs below, since Adult reads them from the
            // World.
            world.skeletonDataToLoad = Skeletons();
            world.matPostcard = new Material(Shader.Find("Standard"));
            // Each effect prefab carries a DestroySelf with a timer of 1.
            world.prefabStarExplode = Effect("StarExplode");
            world.prefabFXStars = Effect("FXStars");
            world.poofFX = Effect("Poof");
            world.toyInteractFX = Effect("ToyInteract");
            world.prefabCoin = Coin();
            world.prefabAnimal = Adult(world);
            world.prefabAnimalBaby = Baby();
            world.prefabGiftCoins = Gift();
            world.prefabsTrash = Trash();
            // One slot per ToyType name; all slots stay null here.
            world.prefabsToys = new GameObject[Enum.GetNames(typeof(ToyType)).Length];
            // Bed types 0..11. Even types get two seats and odd types one: Bed0 has 2, Bed1 has 1,
            // and Bed11 has 1.
            world.prefabsBeds = new GameObject[12];
            for (int i = 0; i < world.prefabsBeds.Length; i++)
            {
                world.prefabsBeds[i] = Bed(i, i % 2 == 0 ? 2 : 1);
            }
            // One slot per Popups name; every slot except BonusCoins stays null.
            world.prefabsPopup = new GameObject[Enum.GetNames(typeof(Popups)).Length];
            world.prefabsPopup[(int)Popups.BonusCoins] = BonusCoins();
        }

        // The skeleton data every animal, egg and newborn shares: a skin per animal type.
        private static SkeletonDataAsset Skeletons()
        {
            // Adults receive this asset through world.skeletonDataToLoad. It carries only a name,
            // while the egg and newborn use their own asset built in Baby.
            return new SkeletonDataAsset { name = "animals" };
        }

        public static AnimationReferenceAsset Anim(string name, float seconds = 1)
        {
            // The duration defaults to one second; the newborn's eat animation passes 2.
            return new AnimationReferenceAsset { name = name, duration = seconds };
        }

        private static SkeletonAnimation Spine(string name, Transform parent, SkeletonDataAsset data)
        {
            var go = Kit.Go(name, parent);
            // The child gets a MeshRenderer alongside its SkeletonAnimation.
            go.AddComponent<MeshRenderer>();
            var spine = go.AddComponent<SkeletonAnimation>();
            spine.skeletonDataAsset = data;
            return spine;
        }

        private static GameObject Effect(string name)
        {
            var fx = Kit.Prefab(name);
            fx.AddComponent<DestroySelf>().timer = 1;
            return fx;
        }

        private static GameObject Coin()
        {
            var coin = Kit.Prefab("Coin");
            coin.AddComponent<Image>().sprite = Art.Sprite("coin");
            coin.AddComponent<Coin>();
            return coin;
        }

        // The grown animal: physics root tagged Animal, the Spine child first, a touch child the
        // food box looks for, a thought bubble and a hidden hat.
        private static GameObject Adult(World world)
        {
            var root = Kit.Prefab("Animal");
            root.tag = "Animal";
            var animal = root.AddComponent<AnimalBehaviour>();
            var list = root.AddComponent<AnimalAnimationsList>();
            var rb = root.AddComponent<Rigidbody>();
            // Freezing rotation keeps the body upright while physics moves it.
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            var sphere = root.AddComponent<SphereCollider>();
            // Centred 0.6 up with a radius of 0.6, the sphere's bottom is at the root's origin.
            // Standing on the floor, whose top is y 0, the root therefore sits at y 0.
            sphere.center = new Vector3(0, 0.6f, 0);
            sphere.radius = 0.6f;
            animal.coolDownTimer = root.AddComponent<CoolDownTimer>();
            animal.source = root.AddComponent<AudioSource>();

            var spine = Spine("Spine", root.transform, world.skeletonDataToLoad);
            animal.skeletonAnimation = spine;
            animal.spineObject = spine.gameObject;
            animal.spineAnimationGO = spine.gameObject;
            animal.isAnimationBaked = false;
            animal.animList = list;
            animal.myCollider = sphere;
            // Both physic materials are new blanks with default values.
            animal.pMat = new PhysicMaterial();
            animal.pMatRagdoll = new PhysicMaterial();
            // The trash timer is drawn from 20..40; jump height is 1.
            animal.trashTimeMin = 20;
            animal.trashTimeMax = 40;
            animal.jumpHeight = 1;
            // Reflection fills every public field of type AnimationReferenceAsset. The field's
            // name minus its last three characters names the animation, so a field named walkRef
            // would give "walk". A matching field whose name is shorter than three characters
            // would make Substring throw.
            foreach (var field in typeof(AnimalAnimationsList).GetFields())
            {
                if (field.FieldType == typeof(AnimationReferenceAsset))
                {
                    field.SetValue(list, Anim(field.Name.Substring(0, field.Name.Length - 3)));
                }
            }

            var touch = Kit.Go("Touch", root.transform);
            touch.tag = AdultTag;
            var circle = touch.AddComponent<CircleCollider2D>();
            // The 2D touch circle matches the 3D sphere, with the same 0.6 offset and radius.
            circle.offset = new Vector2(0, 0.6f);
            circle.radius = 0.6f;
            var touchable = touch.AddComponent<Touchable>();
            touchable.type = TouchableTypes.Animal;
            touchable.animalBehaviour = animal;
            touchable.myCollider = circle;
            // touchableCollider is the same circle the Touchable holds.
            animal.touchableCollider = circle;

            animal.mindBubble = Bubble(root.transform, 1.8f);
            // The bubble gets a link back to its adult; Baby sets animalBaby instead.
            animal.mindBubble.animal = animal;

            animal.matPostcard = world.matPostcard;
            // The hat sits 1.3 above the root and starts hidden, like the two effect children
            // below it.
            animal.hat = Kit.Go("Hat", root.transform, 0, 1.3f, 0);
            animal.hat.AddComponent<MeshRenderer>();
            animal.hat.SetActive(false);
            animal.receiveHatFX = Kit.Go("ReceiveHatFX", root.transform);
            animal.receiveHatFX.SetActive(false);
            animal.unicornStars = Kit.Go("UnicornStars", root.transform);
            animal.unicornStars.SetActive(false);
            return root;
        }

        /// <summary>
        /// An alias of Room's constant, so this touch tag and the food box's filter stay the same
        /// string.
        /// </summary>
        private const string AdultTag = Room.AdultTag;

        // A thought bubble: icons in MindBubbleState order, then the talk emojis; its collider is
        // tagged for the milk bottle and passes taps on to the baby.
        private static MindBubble Bubble(Transform parent, float y)
        {
            // Placed at z -3, in front of its animal as seen from the camera at z -10.
            var go = Kit.Go("MindBubble", parent, 0, y, -3);
            go.tag = "MindBubble";
            var bubble = go.AddComponent<MindBubble>();
            string[] states = Enum.GetNames(typeof(MindBubbleState));
            // icons[i] is the sprite "bubble_" plus the i-th MindBubbleState name, so the array
            // follows the enum's order and grows with it.
            bubble.icons = new Sprite[states.Length];
            for (int i = 0; i < states.Length; i++)
            {
                bubble.icons[i] = Art.Sprite("bubble_" + states[i]);
            }
            // 32 emoji sprites, named emoji0 through emoji31.
            bubble.communicateIcons = new Sprite[32];
            for (int i = 0; i < bubble.communicateIcons.Length; i++)
            {
                bubble.communicateIcons[i] = Art.Sprite("emoji" + i);
            }
            bubble.displayTime = 3;
            bubble.maxScale = 1;
            bubble.iconPlaceholder = Kit.Add<SpriteRenderer>("Icon", go.transform);
            bubble.goPostcard = Kit.Go("Postcard", go.transform);
            bubble.goPostcard.SetActive(false);
            // A 1x1 box in the bubble's local units, shared by the bubble and its Touchable.
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1, 1);
            bubble.myCollider = box;
            var touchable = go.AddComponent<Touchable>();
            touchable.type = TouchableTypes.MindBubble;
            touchable.mindBubble = bubble;
            touchable.myCollider = box;
            return bubble;
        }

        // The egg that hatches into a newborn. The Timer sits two levels down, as Timer.Awake
        // moves it up to the root.
        private static GameObject Baby()
        {
            var root = Kit.Prefab("AnimalBaby");
            var baby = root.AddComponent<AnimalBabyBehaviour>();
            baby.source = root.AddComponent<AudioSource>();
            // The egg and newborn share this one data asset, separate from the adults' asset.
            var data = new SkeletonDataAsset { name = "babies" };
            baby.eggSpine = Spine("Egg", root.transform, data);
            baby.newbornSpine = Spine("Newborn", root.transform, data);
            baby.eggIdle = Anim("EggIdle");
            baby.eggHatch = Anim("EggHatch");
            baby.newbornAwake = Anim("NewbornAwake");
            baby.newbornEat = Anim("NewbornEat", 2);
            baby.newbornSleep = Anim("NewbornSleep");
            baby.newbornEatEnd = Anim("NewbornEatEnd");
            baby.newbornSleepEnd = Anim("NewbornSleepEnd");
            // The egg hatches after 3 taps and the newborn grows after 3 feedings. Eat time has
            // min and max both 6, so it is fixed, while sleep time ranges over 3..5.
            baby.tapToHatchCount = EggCracks;
            baby.feedToGrowCount = 3;
            baby.minEatTime = 6;
            baby.maxEatTime = 6;
            baby.minSleepTime = 3;
            baby.maxSleepTime = 5;
            baby.affectionTime = 3;
            baby.prefabFXEgg = Effect("EggFX");
            // A particle child for the star burst, next to the EggFX effect prefab.
            baby.FXStarExplosion = Kit.Add<ParticleSystem>("StarExplosion", root.transform);

            var touch = Kit.Go("Touch", root.transform);
            touch.tag = Room.BabyTag;
            var circle = touch.AddComponent<CircleCollider2D>();
            // The circle sits 0.5 up, against the adult's 0.6, with the same 0.6 radius.
            circle.offset = new Vector2(0, 0.5f);
            circle.radius = 0.6f;
            var touchable = touch.AddComponent<Touchable>();
            touchable.type = TouchableTypes.AnimalBaby;
            touchable.animalBabyBehaviour = baby;
            touchable.myCollider = circle;

            // The bubble sits lower than the adult's, at 1.6 against 1.8.
            baby.mindBubble = Bubble(root.transform, 1.6f);
            baby.mindBubble.animalBaby = baby;

            // The egg starts at scale 0 (its Awake), so Timer.Awake's move keeps no offset: the
            // timer's parts carry the height themselves.
            var holder = Kit.Go("TimerHolder", root.transform);
            // The 1.6 passed here puts the text and box at y 1.6 and the bar at 1.3 inside the
            // Timer.
            baby.timer = Timer("Timer", holder.transform, 1.6f);
            return root;
        }

        // A countdown with its text, box and bar (the bar's parent is what Hide switches off).
        private static Timer Timer(string name, Transform parent, float y = 0)
        {
            var go = Kit.Go(name, parent);
            var timer = go.AddComponent<Timer>();
            // Each part gets the height itself: the text and box at y and the bar at y - 0.3. Bed
            // timers pass no y because their holder already sits at 1.8.
            var text = Kit.Go("Text", go.transform, 0, y, 0);
            text.AddComponent<MeshRenderer>();
            timer.timerText = text.AddComponent<TextMeshPro>();
            // The box is 1.25 by 0.8 at z 0.01, just behind the text as seen from the camera at z
            // -10.
            timer.box = Kit.Sprite("TimerBox", go.transform, 0, y, 0.01f, 1.25f, 0.8f).gameObject;
            var bar = Kit.Go("Bar", go.transform, 0, y - 0.3f, 0);
            // The progress sprite is 1 wide and 0.1 tall inside Bar.
            timer.progressBar = Kit.Sprite("Progress", bar.transform, 0, 0, 0, 1, 0.1f).transform;
            return timer;
        }

        // A bed of the given type with its seats and their timers, a 3D body animals walk into,
        // and a drop target for dragged animals.
        private static GameObject Bed(int type, int seats)
        {
            var root = Kit.Prefab("Bed" + type);
            var body = root.AddComponent<BoxCollider>();
            body.center = new Vector3(0, 0.3f, 0);
            // Width is 1.2 per seat plus 0.4: 2.8 for two seats and 1.6 for one. Centred 0.3 up
            // with a height of 0.6, the body spans y 0..0.6.
            body.size = new Vector3(1.2f * seats + 0.4f, 0.6f, 1);
            var bed = root.AddComponent<BedBehaviour>();
            bed.bedType = type;
            bed.jumpHeight = 1;
            bed.timers = new Timer[seats];
            bed.animalPositions = new Transform[seats];
            bed.animals = new AnimalBehaviour[seats];
            var sprite = Kit.Sprite("BedSprite", root.transform, 0, 0.3f, 0, 1.2f * seats, 0.6f);
            sprite.gameObject.AddComponent<ScaleByZ>();
            var holder = Kit.Go("Seats", root.transform);
            for (int i = 0; i < seats; i++)
            {
                // Seats are spaced 1.2 apart around the centre: two seats at -0.6 and 0.6, one
                // seat at 0. The division by 2f matters, since integer division would give 0 for
                // two seats and place them at 0 and 1.2.
                float x = (i - (seats - 1) / 2f) * 1.2f;
                bed.animalPositions[i] = Kit.Go("Seat" + i, root.transform, x, 0.4f, -0.1f).transform;
                // Each seat's timer holder sits at the seat's x, 1.8 up, under Seats; the timer
                // itself stays at the holder's origin.
                bed.timers[i] = Timer("Timer" + i, Kit.Go("TimerHolder" + i, holder.transform, x, 1.8f, 0).transform);
            }

            var drop = Kit.Go("Drop", root.transform);
            var box = drop.AddComponent<BoxCollider2D>();
            // The drop area is 1.2 per seat wide and 1 tall, offset 0.4, so it spans y -0.1..0.9.
            box.offset = new Vector2(0, 0.4f);
            box.size = new Vector2(1.2f * seats, 1);
            var touchable = drop.AddComponent<Touchable>();
            touchable.type = TouchableTypes.Bed;
            touchable.bed = bed;
            touchable.myCollider = box;
            // The Touchable and the Collideable share the same box.
            var collideable = drop.AddComponent<Collideable>();
            collideable.bed = bed;
            collideable.myCollider = box;
            var hover = drop.AddComponent<HoverFeedback>();
            // The hover feedback drives the bed sprite's ScaleByZ added above.
            hover.scaleByZ = sprite.GetComponent<ScaleByZ>();
            bed.hoverFeedback = hover;

            // The Decoratable sits on the root but refers to the drop child's Touchable.
            var decoratable = root.AddComponent<Decoratable>();
            decoratable.spawnType = SpawnType.Bed;
            decoratable.bedType = type;
            decoratable.touchable = touchable;
            return root;
        }

        // A gift box: child 0 holds the coins, two item and the machine looks, shown by type.
        private static GameObject Gift()
        {
            var root = Kit.Prefab("GiftBox");
            var gift = root.AddComponent<Giftbox>();
            gift.scaleSmoothTime = 0.2f;
            // Looks is the root's only child. Its four sprites come in the order coins, item A,
            // item B, machine, and all start inactive.
            var looks = Kit.Go("Looks", root.transform);
            foreach (string name in new[] { "GiftCoins", "GiftItemA", "GiftItemB", "GiftMachine" })
            {
                Kit.Sprite(name, looks.transform, 0, 0.5f, 0).gameObject.SetActive(false);
            }
            // A 1x1 box offset 0.5, spanning y 0..1 where the looks sit.
            var box = root.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(0, 0.5f);
            box.size = new Vector2(1, 1);
            var touchable = root.AddComponent<Touchable>();
            touchable.type = TouchableTypes.GiftBox;
            touchable.giftBox = gift;
            touchable.myCollider = box;
            return root;
        }

        // Trash by index: 0 poop, 3 a coin, 1 and 6 paper.
        private static GameObject[] Trash()
        {
            string[] names = { "Poop", "Paper", "Peel", "TrashCoin", "Can", "Bone", "Wrapper" };
            var trash = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                var root = Kit.Prefab(names[i]);
                // Each prefab's sprite is named after the prefab.
                root.AddComponent<SpriteRenderer>().sprite = Art.Sprite(names[i]);
                root.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                // The 1x1 collider is in local units, so under the 0.6 scale it covers 0.6 world
                // units square.
                Room.Touchable(root, TouchableTypes.Trash, 1, 1);
                trash[i] = root;
            }
            return trash;
        }

        // The bonus-coins popup: child 0 / child 0 shows the amount; a tap anywhere closes it,
        // which pays the amount.
        private static GameObject BonusCoins()
        {
            var root = Kit.Prefab("BonusCoinsPopup");
            // Placed at the screen centre in pixels.
            root.transform.localPosition = new Vector3(960, 540, 0);
            var popup = root.AddComponent<PopupController>();
            popup.popupType = Popups.BonusCoins;
            popup.bonusCoinsReward = 10;
            popup.clickAnywhere = true;
            // The panel is the root's first child and BonusAmount is the panel's first child.
            // Adding any child ahead of either would move the amount text off that path.
            var panel = Room.Image("BonusPanel", root.transform, 0, 0);
            Kit.Add<Text>("BonusAmount", panel.transform);
            return root;
        }
    }
}
