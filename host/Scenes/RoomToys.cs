/*
 * Builds each room toy template in code and stores it in world.prefabsToys at its ToyType index,
 * so Fill needs a World whose prefabsToys already has a slot for every index it writes. Most
 * builders start from Toy<T>, which adds the body box, look, drop child and snap point, and then
 * move or re-parent the snap point and add their own children. The ball, box and owl share Thrown
 * instead. The seesaw calls Toy<T> twice with a parent, so each seat becomes a child of the
 * plank's pivot. Two behaviours close the file: SwingHinge pins the swing seat to its starting
 * local position each physics step and turns its linear motion into spin, and SkateClipEvents
 * follows the skateboard Animator's state and sends that state's clip events on its own timer.
 */
using System;
using Spine.Unity;
using UnityEngine;

namespace GameHost
{
    // The room's toys, in ToyType order for World.prefabsToys. Each ToyBase toy stands on the floor
    // at its root: a solid 3D box animals walk into, a snap point, a look (sprite + ScaleByZ) and a
    // drop child (BoxCollider2D + Touchable Toy + Collideable + HoverFeedback) that dragged animals
    // are dropped on and taps reach. The ball, box and owl are dynamic bodies with a touch collider.
    // World.LoadData places a toy whose key "<ToyType>" is 1 at "<ToyType>x/z".
    public static class RoomToys
    {
        public static void Fill(World world)
        {
            var t = world.prefabsToys;
            t[(int)ToyType.Ball] = Ball();
            t[(int)ToyType.BallPit] = BallPit();
            t[(int)ToyType.Box] = Box();
            t[(int)ToyType.Cannon] = Cannon();
            // Drums and xylophone share Instrument<T>, and ToyDrums has to derive from
            // ToyXylophone to meet its constraint; the two differ in the sound prefix that names
            // their five note clips.
            t[(int)ToyType.Drums] = Instrument<ToyDrums>(ToyType.Drums, "drum", world.gameCamera);
            t[(int)ToyType.Owl] = Owl();
            t[(int)ToyType.Plane] = Plane();
            t[(int)ToyType.RockingHorse] = RockingHorse();
            t[(int)ToyType.Seesaw] = Seesaw();
            t[(int)ToyType.Skate] = Skate();
            t[(int)ToyType.Slide] = Slide();
            t[(int)ToyType.Swing] = Swing();
            t[(int)ToyType.Trampoline] = Trampoline();
            t[(int)ToyType.Treadmill] = Treadmill();
            t[(int)ToyType.Xylophone] = Instrument<ToyXylophone>(ToyType.Xylophone, "xylophone", world.gameCamera);
        }

        // The parts every ToyBase toy has; the toy's root is its GameObject.
        private static T Toy<T>(ToyType type, float w, float h, float snapY, Transform parent = null) where T : ToyBase
        {
            // With no parent the root is a new template named after the type; with a parent (the
            // seesaw seats) it is a child named type + "Seat", and such a child is not made
            // Decoratable below.
            var root = parent == null ? Kit.Prefab(type.ToString()) : Kit.Go(type + "Seat", parent);
            var toy = root.AddComponent<T>();
            toy.toy_type = type;
            toy.timeInToy = 5;
            toy.jumpHeight = 1;
            toy.smoothTime = 0.1f;
            // The body is centred at half height so its bottom sits at the root's y 0: for the
            // swing, h 3.5 puts the centre at 1.75 and spans 0 to 3.5, with a fixed depth of 1.
            var body = root.AddComponent<BoxCollider>();
            body.center = new Vector3(0, h / 2, 0);
            body.size = new Vector3(w, h, 1);
            toy.myCollider = body;
            // The look gets the same w and h as the body, raised by h/2 like the body's centre.
            var look = Kit.Sprite(type + "Look", root.transform, 0, h / 2, 0.01f, w, h);
            var drop = Kit.Go("Drop", root.transform);
            // The 2D drop box takes the body's offset and face size, so taps and drops land on the
            // area the toy fills on screen.
            var box = drop.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(0, h / 2);
            box.size = new Vector2(w, h);
            var touchable = Touch(drop, TouchableTypes.Toy, box);
            // The drop Touchable points back to this ToyBase, so touches on it reach the toy.
            touchable.toy = toy;
            // Only root toys are made Decoratable here; for seesaw seats this is skipped and
            // Seesaw registers its root itself.
            if (parent == null)
            {
                Decoratable(root, type, touchable);
            }
            // Collideable, HoverFeedback and the Touchable all sit on the drop child, which is why
            // later builders reach them through hoverFeedback.GetComponent.
            var collideable = drop.AddComponent<Collideable>();
            collideable.toy = toy;
            collideable.myCollider = box;
            toy.hoverFeedback = drop.AddComponent<HoverFeedback>();
            // ScaleByZ goes on the look object, not on the drop child, and hoverFeedback keeps the
            // reference.
            toy.hoverFeedback.scaleByZ = look.gameObject.AddComponent<ScaleByZ>();
            // Default snap point at height snapY with z -0.1. Swing, RockingHorse and Cannon
            // re-parent it, and Slide and Instrument move it.
            toy.toySnapPosition = Kit.Go("Snap", root.transform, 0, snapY, -0.1f).transform;
            return toy;
        }

        // What decorate mode copies and moves: the toy's type and its drop Touchable, on its root.
        private static void Decoratable(GameObject root, ToyType type, Touchable touchable)
        {
            var decoratable = root.AddComponent<Decoratable>();
            decoratable.spawnType = SpawnType.Toy;
            decoratable.toyType = type;
            decoratable.touchable = touchable;
        }

        /// <summary>
        /// Callers set toy, ball, box or owl on the returned Touchable; collider is the 2D shape
        /// that receives touches.
        /// </summary>
        private static Touchable Touch(GameObject go, TouchableTypes type, Collider2D collider)
        {
            var touchable = go.AddComponent<Touchable>();
            touchable.type = type;
            touchable.myCollider = collider;
            return touchable;
        }

        /// <summary>
        /// The SkeletonDataAsset is a new instance that carries only the given name; Instrument
        /// replaces it for the fake animal.
        /// </summary>
        private static SkeletonAnimation Spine(string name, Transform parent, float x = 0, float y = 0)
        {
            var go = Kit.Go(name, parent, x, y, 0);
            go.AddComponent<MeshRenderer>();
            var spine = go.AddComponent<SkeletonAnimation>();
            spine.skeletonDataAsset = new SkeletonDataAsset { name = name };
            return spine;
        }

        private static GameObject Effect(string name)
        {
            var fx = Kit.Prefab(name);
            // Effect templates get a DestroySelf with timer 1 before anything copies them.
            fx.AddComponent<DestroySelf>().timer = 1;
            return fx;
        }

        // A named trigger the swing seat or the horse's rocker passes.
        private static void Trigger(string name, Transform parent, float x, float y)
        {
            // A 0.3 by 0.3 trigger with no body of its own; the rocker's kinematic body and the
            // swing seat's body are what meet it.
            var box = Kit.Add<BoxCollider2D>(name, parent, x, y, 0);
            box.size = new Vector2(0.3f, 0.3f);
            box.isTrigger = true;
        }

        // The seat hangs from its pivot 2.5 below; the hinge (SwingHinge) turns pushes into swinging.
        private static GameObject Swing()
        {
            // The frame is 2 by 3.5 with snapY 0, but the snap point is moved onto the seat below.
            var swing = Toy<ToySwing>(ToyType.Swing, 2, 3.5f, 0);
            // The seat object is the pivot, 3.1 up; the parts hanging from it use negative y
            // (detector at -2.5, seat sprite at -2.6).
            var seat = Kit.Go("Seat", swing.transform, 0, 3.1f, 0);
            swing.swingSeat = seat;
            swing.rb = seat.AddComponent<Rigidbody2D>();
            // With gravity scale 0, gravity reaches the seat only through SwingHinge's own
            // Physics2D.gravity term, which it turns into spin.
            swing.rb.gravityScale = 0;
            seat.AddComponent<SwingHinge>().rb = swing.rb;
            // A 0.2-radius trigger at the seat, 2.5 below the pivot, so it swings with the seat
            // while the pivot stays fixed.
            var detector = seat.AddComponent<CircleCollider2D>();
            detector.offset = new Vector2(0, -2.5f);
            detector.radius = 0.2f;
            detector.isTrigger = true;
            swing.triggerEntryDetector = seat.AddComponent<CollisionBase>();
            swing.force = 3;
            Kit.Sprite("SwingSeat", seat.transform, 0, -2.6f, 0, 1, 0.2f);
            // SetParent with false keeps the local values, so the snap point is then set to the
            // seat spot 2.5 below the pivot and swings with it.
            swing.toySnapPosition.SetParent(seat.transform, false);
            swing.toySnapPosition.localPosition = new Vector3(0, -2.5f, -0.1f);
            // Both triggers sit on the frame at x -1.3 and 1.3, 0.8 up, so they stay still while
            // the seat swings past them.
            Trigger("left", swing.transform, -1.3f, 0.8f);
            Trigger("right", swing.transform, 1.3f, 0.8f);
            return swing.gameObject;
        }

        // The animal switches to 2D physics at the top and comes down onto the Ground2D strip.
        private static GameObject Slide()
        {
            // The slide is 3 by 2.4, and the snap point moves to x -1 at the top height 2.4.
            var slide = Toy<ToySlide>(ToyType.Slide, 3, 2.4f, 2.4f);
            slide.toySnapPosition.localPosition = new Vector3(-1, 2.4f, -0.1f);
            // A 4 by 0.2 strip at x 0.5, y -0.1 spans x -1.5 to 2.5, with its top at the slide's y
            // 0.
            var ground = Kit.Add<BoxCollider2D>("Ground2D", slide.transform, 0.5f, -0.1f, 0);
            ground.size = new Vector2(4, 0.2f);
            ground.gameObject.AddComponent<Ground2D>();
            return slide.gameObject;
        }

        // Two seats (ToySeesawBase, sides -1 and 1) on a plank that rocks about the pivot.
        private static GameObject Seesaw()
        {
            // Built without Toy<T> for the root: the root holds the ToySeesaw, and each seat is a
            // full Toy<ToySeesawBase> under the pivot, so the seats tip with the plank.
            var root = Kit.Prefab(ToyType.Seesaw.ToString());
            var seesaw = root.AddComponent<ToySeesaw>();
            seesaw.pivotTransform = Kit.Go("Pivot", root.transform, 0, 0.4f, 0).transform;
            Kit.Sprite("Plank", seesaw.pivotTransform, 0, 0, 0, 4, 0.15f);
            seesaw.speedMultiplier = 20;
            seesaw.jumpHeight = 1;
            // Trick spins in degrees: none, one full turn, or one full turn the other way.
            seesaw.trickRotations = new float[] { 0, 360, -360 };
            seesaw.seats = new ToySeesawBase[2];
            for (int i = 0; i < 2; i++)
            {
                // Each seat is 1.2 by 0.8 with snapY 0; passing the pivot as parent skips
                // Decoratable for the seats.
                var seat = Toy<ToySeesawBase>(ToyType.Seesaw, 1.2f, 0.8f, 0, seesaw.pivotTransform);
                // Seat 0 goes to x -1.5 with side -1 and seat 1 to x 1.5 with side 1, near the
                // ends of the 4-wide plank.
                seat.transform.localPosition = new Vector3(i == 0 ? -1.5f : 1.5f, 0, 0);
                seat.gameObject.name = "Seat" + i;
                seat.seesaw = seesaw;
                seat.side = i == 0 ? -1 : 1;
                // colidableColl is the seat's drop BoxCollider2D, reached through the object that
                // holds its HoverFeedback.
                seat.colidableColl = seat.hoverFeedback.GetComponent<Collider2D>();
                seesaw.seats[i] = seat;
            }
            // The root is made Decoratable with seat 0's drop Touchable, since Toy<T> skipped it
            // for both seats.
            Decoratable(root, ToyType.Seesaw, seesaw.seats[0].hoverFeedback.GetComponent<Touchable>());
            return root;
        }

        private static GameObject Trampoline()
        {
            // A 2 by 0.5 bed whose snap point is on its top at 0.5.
            var trampoline = Toy<ToyTrampoline>(ToyType.Trampoline, 2, 0.5f, 0.5f);
            trampoline.jumpCount = 5;
            return trampoline.gameObject;
        }

        private static GameObject RockingHorse()
        {
            var horse = Toy<ToyRockingHorse>(ToyType.RockingHorse, 2, 1.2f, 0.8f);
            // Pivot at 0.2 up. The snap point moves onto it at local y 0.6, which is 0.8 above the
            // root at rest, the same as snapY, and from then on it rocks with the pivot.
            horse.pivotTransform = Kit.Go("Pivot", horse.transform, 0, 0.2f, 0).transform;
            horse.toySnapPosition.SetParent(horse.pivotTransform, false);
            horse.toySnapPosition.localPosition = new Vector3(0, 0.6f, -0.1f);
            // The 2 by 0.1 rocker trigger hangs under the pivot and gets a kinematic Rigidbody2D,
            // so it moves with the pivot and Unity reports its contacts with the body-less left
            // and right triggers at x -1 and 1, y -0.3.
            var rocker = Kit.Add<BoxCollider2D>("Rocker", horse.pivotTransform, 0, -0.1f, 0);
            rocker.size = new Vector2(2, 0.1f);
            rocker.isTrigger = true;
            rocker.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            horse.collisionBase = rocker.gameObject.AddComponent<CollisionBase>();
            Trigger("left", horse.transform, -1, -0.3f);
            Trigger("right", horse.transform, 1, -0.3f);
            return horse.gameObject;
        }

        // Flies by its Animator state and Spine animation; the rider sits in the cockpit.
        private static GameObject Plane()
        {
            var plane = Toy<ToyPlane>(ToyType.Plane, 2.4f, 1.2f, 0.8f);
            // The Spine child sits at 0.6, half the plane's 1.2 height.
            plane.spineObject = Spine("PlaneSpine", plane.transform, 0, 0.6f).gameObject;
            plane.spinePlaneIdle = RoomPrefabs.Anim("PlaneIdle");
            plane.spinePlaneEquiped = RoomPrefabs.Anim("PlaneFly");
            plane.animator = plane.gameObject.AddComponent<Animator>();
            // planeEquiped is a new, empty clip identified only by its name.
            plane.planeEquiped = new AnimationClip { name = "plane_fly" };
            // Two note particle systems, 1.5 up at x -0.5 and 0.5.
            plane.fxNote1 = Kit.Add<ParticleSystem>("Note1", plane.transform, -0.5f, 1.5f, 0);
            plane.fxNote2 = Kit.Add<ParticleSystem>("Note2", plane.transform, 0.5f, 1.5f, 0);
            return plane.gameObject;
        }

        // The barrel turns about Pivot toward the finger; the rider sits in its mouth.
        private static GameObject Cannon()
        {
            var cannon = Toy<ToyCannon>(ToyType.Cannon, 1.6f, 1.2f, 1.2f);
            // Pivot and FakePivot are separate objects at the same height, 0.6; only Pivot gets
            // the barrel, poke point and snap point as children.
            cannon.pivotRotTransform = Kit.Go("Pivot", cannon.transform, 0, 0.6f, 0).transform;
            cannon.fakePivot = Kit.Go("FakePivot", cannon.transform, 0, 0.6f, 0).transform;
            // Poke is 0.6 along the pivot's local y, so it turns with the barrel.
            cannon.pokeTransform = Kit.Go("Poke", cannon.pivotRotTransform, 0, 0.6f, 0).transform;
            Kit.Sprite("Barrel", cannon.pivotRotTransform, 0, 0.3f, 0, 0.5f, 0.8f);
            // The snap point moves to the same spot as Poke on the turning pivot.
            cannon.toySnapPosition.SetParent(cannon.pivotRotTransform, false);
            cannon.toySnapPosition.localPosition = new Vector3(0, 0.6f, -0.1f);
            cannon.shootForce = 8;
            cannon.shootFx = Effect("CannonShot");
            return cannon.gameObject;
        }

        // The board's Animator (with SkateClipEvents playing its clip events) and the rider's
        // board animations on the AnimationListSkate.
        private static GameObject Skate()
        {
            // A 1.6 by 0.4 toy; Board, 0.2 up, holds the Spine object.
            var skate = Toy<ToySkate>(ToyType.Skate, 1.6f, 0.4f, 0.3f);
            skate.skateboard = Kit.Go("Board", skate.transform, 0, 0.2f, 0).transform;
            var spine = Spine("SkateSpine", skate.skateboard);
            skate.spineObject = spine.gameObject;
            // The Animator, ToyAnimationEventSkate and SkateClipEvents share one object, so the
            // SendMessage calls in SkateClipEvents reach ToyAnimationEventSkate's methods.
            skate.animator = spine.gameObject.AddComponent<Animator>();
            spine.gameObject.AddComponent<ToyAnimationEventSkate>();
            spine.gameObject.AddComponent<SkateClipEvents>();
            var list = skate.gameObject.AddComponent<AnimationListSkate>();
            list.skeleton = spine;
            list.IdleRef = RoomPrefabs.Anim("SkateIdle");
            list.RideLeftRef = RoomPrefabs.Anim("SkateRideLeft");
            list.RideRightRef = RoomPrefabs.Anim("SkateRideRight");
            // defaultIdle and the four tricks are new, empty clips told apart only by name
            // (skate_trick0 to skate_trick3).
            skate.defaultIdle = new AnimationClip { name = "skate_idle" };
            skate.tricks = new AnimationClip[4];
            for (int i = 0; i < skate.tricks.Length; i++)
            {
                skate.tricks[i] = new AnimationClip { name = "skate_trick" + i };
            }
            return skate.gameObject;
        }

        private static GameObject Treadmill()
        {
            var treadmill = Toy<ToyTreadmill>(ToyType.Treadmill, 2, 0.4f, 0.4f);
            var list = treadmill.gameObject.AddComponent<AnimationListTreadmill>();
            list.skeleton = Spine("TreadmillSpine", treadmill.transform, 0, 0.2f);
            list.IdleRef = RoomPrefabs.Anim("TreadmillIdle");
            list.RunNormalRef = RoomPrefabs.Anim("TreadmillRun");
            list.RunCrazyRef = RoomPrefabs.Anim("TreadmillRunCrazy");
            // Smoke is a separate template with a ParticleSystem and a DestroyTimer; the treadmill
            // keeps that template's ParticleSystem.
            var smoke = Kit.Prefab("Smoke");
            treadmill.smoke = smoke.AddComponent<ParticleSystem>();
            smoke.AddComponent<DestroyTimer>();
            return treadmill.gameObject;
        }

        // The xylophone and the drums: five keys (InstrumentNote, each a Touchable of the toy)
        // right of the seat, and the FakeAnimal that plays while the real animal hides. The game
        // camera is the scene's own (a code-built template may point at it).
        private static GameObject Instrument<T>(ToyType type, string sound, Camera camera) where T : ToyXylophone
        {
            // 3.2 by 1 with snapY 0.2; the snap point then moves to x -1, the seat left of the
            // keys, where FakeAnimal also stands.
            var toy = Toy<T>(type, 3.2f, 1, 0.2f);
            toy.toySnapPosition.localPosition = new Vector3(-1, 0.2f, -0.1f);
            toy.gameCamera = camera;
            // Both are the drop child's components that Toy<T> added.
            toy.collideable = toy.hoverFeedback.GetComponent<Collideable>();
            toy.touchable = toy.hoverFeedback.GetComponent<Touchable>();
            toy.notes = new InstrumentNote[5];
            for (int i = 0; i < toy.notes.Length; i++)
            {
                // Key i sits at x 0.1 + 0.4i (0.1, 0.5, 0.9, 1.3, 1.7), each 0.35 wide, leaving
                // 0.05 gaps.
                var key = Kit.Sprite("Note" + i, toy.transform, 0.1f + 0.4f * i, 0.5f, -0.05f, 0.35f, 0.8f).gameObject;
                var note = key.AddComponent<InstrumentNote>();
                var box = key.AddComponent<BoxCollider2D>();
                note.myCollider = box;
                note.clip = Art.Clip(sound + i);
                // The InstrumentNote gets 2i (0, 2, 4, 6, 8), while the key's Touchable below gets
                // plain i (0 to 4).
                note.noteIndex = 2 * i;
                var touchable = Touch(key, TouchableTypes.Toy, box);
                touchable.toy = toy;
                touchable.noteIndex = i;
                toy.notes[i] = note;
            }
            // At (-1, 0.2, -0.1), the same spot as the snap point.
            var fake = Kit.Go("FakeAnimal", toy.transform, -1, 0.2f, -0.1f);
            var animal = fake.AddComponent<FakeAnimal>();
            toy.fakeAnimal = animal;
            animal.toy = toy;
            animal.spineObj = Spine("FakeSpine", fake.transform);
            // Replaces the asset the Spine helper named FakeSpine with one named animals.
            animal.spineObj.skeletonDataAsset = new SkeletonDataAsset { name = "animals" };
            var circle = fake.AddComponent<CircleCollider2D>();
            circle.offset = new Vector2(0, 0.6f);
            circle.radius = 0.5f;
            animal.myCollider = circle;
            Touch(fake, TouchableTypes.Toy, circle).toy = toy;
            animal.animsRef = new[] { RoomPrefabs.Anim("PlayReaction"), RoomPrefabs.Anim("PlaySleepDown"), RoomPrefabs.Anim("PlayHappy") };
            animal.idleAnimsRef = new[] { RoomPrefabs.Anim("PlayIdle"), RoomPrefabs.Anim("PlayIdle2") };
            // The hat sits 1.3 above the fake animal with a MeshRenderer child and starts
            // inactive.
            toy.hat = Kit.Go("Hat", fake.transform, 0, 1.3f, 0);
            Kit.Go("HatMesh", toy.hat.transform).AddComponent<MeshRenderer>();
            toy.hat.SetActive(false);
            return toy.gameObject;
        }

        // Balls (BallPitBall) fill the pit behind its low front wall, which is what animals walk into.
        private static GameObject BallPit()
        {
            var pit = Toy<ToyBallPit>(ToyType.BallPit, 2.4f, 0.8f, 0.3f);
            // Toy<T> made a 2.4 by 0.8 by 1 box spanning z -0.5 to 0.5; this reshapes it into a
            // wall 0.3 deep centred at z -0.45, spanning z -0.6 to -0.3. The cast holds because
            // Toy<T> stores a BoxCollider.
            var wall = (BoxCollider)pit.myCollider;
            wall.center = new Vector3(0, 0.4f, -0.45f);
            wall.size = new Vector3(2.4f, 0.8f, 0.3f);
            pit.ballCount = 16;
            pit.ballForce = 4;
            pit.ballCover = Kit.Sprite("BallCover", pit.transform, 0, 0.4f, -0.2f, 2.4f, 0.8f).gameObject;
            // Pit ball template: a 3D Rigidbody, a sphere of radius 0.15 and one Standard-shader
            // material.
            var ball = Kit.Prefab("PitBall");
            var pitBall = ball.AddComponent<BallPitBall>();
            pitBall.rb = ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>().radius = 0.15f;
            pitBall.mr = ball.AddComponent<MeshRenderer>();
            pitBall.mats = new[] { new Material(Shader.Find("Standard")) };
            pit.prefabBall = ball;
            return pit.gameObject;
        }

        // A dynamic body the finger drags (touch collider on its drop child) and throws.
        private static GameObject Thrown(ToyType toy, TouchableTypes type, float size, out Rigidbody rb, out Collider collider, out Touchable touchable)
        {
            // Unlike Toy<T>, the collider is on a dynamic Rigidbody root. Ball gets a sphere of
            // radius size/2, and every other type a cube with side size; both are lifted by size/2
            // so they rest on y 0.
            string name = toy.ToString();
            var root = Kit.Prefab(name);
            rb = root.AddComponent<Rigidbody>();
            if (type == TouchableTypes.Ball)
            {
                var sphere = root.AddComponent<SphereCollider>();
                sphere.center = new Vector3(0, size / 2, 0);
                sphere.radius = size / 2;
                collider = sphere;
            }
            else
            {
                var box = root.AddComponent<BoxCollider>();
                box.center = new Vector3(0, size / 2, 0);
                box.size = new Vector3(size, size, size);
                collider = box;
            }
            // The look is made before Drop, and Ball, Box and Owl take GetChild(0) as their
            // pivotTransform.
            var look = Kit.Sprite(name + "Look", root.transform, 0, size / 2, 0, size, size);
            var drop = Kit.Go("Drop", root.transform);
            var touch = drop.AddComponent<BoxCollider2D>();
            touch.offset = new Vector2(0, size / 2);
            // The touch box is 0.1 larger on each side than the body: for size 0.6 it is 0.8 by
            // 0.8.
            touch.size = new Vector2(size + 0.2f, size + 0.2f);
            touchable = Touch(drop, type, touch);
            Decoratable(root, toy, touchable);
            return root;
        }

        private static GameObject Ball()
        {
            // Passing TouchableTypes.Ball makes Thrown build a SphereCollider, which the cast
            // below relies on.
            var root = Thrown(ToyType.Ball, TouchableTypes.Ball, 0.6f, out var rb, out var collider, out var touchable);
            var ball = root.AddComponent<ToyBall>();
            ball.rb = rb;
            ball.myCollider = collider;
            ball.sphereCollider = (SphereCollider)collider;
            ball.pMat = new PhysicMaterial { name = "ball" };
            ball.pivotTransform = root.transform.GetChild(0);
            // Links the drop Touchable back to the ball; Box and Owl set their own field the same
            // way.
            touchable.ball = ball;
            return root;
        }

        // Rides on the head of the animal that walks into it.
        private static GameObject Box()
        {
            var root = Thrown(ToyType.Box, TouchableTypes.Box, 0.6f, out var rb, out var collider, out var touchable);
            var box = root.AddComponent<ToyBox>();
            box.rb = rb;
            box.myCollider = collider;
            box.jumpHeight = 1;
            box.smoothTime = 0.1f;
            box.offset = new Vector3(0, 1.8f, 0);
            box.pivotTransform = root.transform.GetChild(0);
            touchable.box = box;
            return root;
        }

        private static GameObject Owl()
        {
            // Owl is not Ball, so Thrown gives it a 0.7 cube.
            var root = Thrown(ToyType.Owl, TouchableTypes.Owl, 0.7f, out var rb, out var collider, out var touchable);
            var owl = root.AddComponent<ToyOwl>();
            owl.rb = rb;
            owl.myCollider = collider;
            owl.pMat = new PhysicMaterial { name = "owl" };
            owl.pivotTransform = root.transform.GetChild(0);
            touchable.owl = owl;
            return root;
        }
    }

    // Stands in for the swing seat's HingeJoint2D: the seat stays on its pivot, and what would
    // move its centre of mass (pushes and gravity) turns it about the pivot instead.
    public class SwingHinge : MonoBehaviour
    {
        public Rigidbody2D rb;
        /// <summary>
        /// Local position taken in Start and restored after every physics step.
        /// </summary>
        private Vector3 anchor;

        private void Start()
        {
            anchor = transform.localPosition;
        }

        private void FixedUpdate()
        {
            // r is the centre-of-mass offset from the seat's origin (the pivot) in world
            // orientation; v is the velocity plus one step of gravity.
            Vector2 r = transform.rotation * rb.centerOfMass;
            Vector2 v = rb.velocity + Physics2D.gravity * Time.fixedDeltaTime;
            // Skipped when the centre of mass is on the pivot, where dividing by the squared
            // length would fail.
            if (r.sqrMagnitude > 0)
            {
                // The cross product over |r|² gives the spin in rad/s that carries the point at r
                // along v's sideways part, converted to degrees for Rigidbody2D. With r (0, -2.5)
                // and v (1, 0): 2.5 / 6.25 = 0.4 rad/s, about 22.9 degrees per second.
                rb.angularVelocity += (r.x * v.y - r.y * v.x) / r.sqrMagnitude * Mathf.Rad2Deg;
            }
            // Clearing the velocity and restoring the position means only rotation survives the
            // step.
            rb.velocity = Vector2.zero;
            transform.localPosition = anchor;
        }
    }

    // Stands in for the skateboard's Animator controller, whose clips send ToyAnimationEventSkate's
    // events at their times: skate_begin leads into the 1 s ride cycle (wheels left at 0, right at
    // 0.5, a completed idle cycle at 1), which turns into a 1 s trick while "trickNum" is set (in the
    // air at 0.2, landed at 0.8, trick number reset at 1); skate_end reports its end after 0.5 s.
    public class SkateClipEvents : MonoBehaviour
    {
        /// <summary>
        /// Checked in order against the layer 0 state; Current returns the first match, or null if
        /// none matches.
        /// </summary>
        private static readonly string[] states = { "skate_begin", "skate_ride", "skate_trick", "skate_end", "empty" };
        private Animator animator;
        private string state;
        private float time;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        private void Update()
        {
            // A state change from outside, such as another Play or a transition, restarts the clip
            // clock at 0.
            string now = Current();
            if (now != state)
            {
                state = now;
                time = 0;
            }
            // before and the updated time bound this frame's window, (before, time].
            float before = time;
            time += Time.deltaTime;
            switch (state)
            {
                // skate_begin has no timed events here and hands over to skate_ride on its first
                // update.
                case "skate_begin":
                    Enter("skate_ride");
                    break;
                case "skate_ride":
                    Event(before, 0, "ChangeWheelDirection", -1);
                    Event(before, 0.5f, "ChangeWheelDirection", 1);
                    // Moves on only while the Animator still reports this state after the event is
                    // sent.
                    if (Event(before, 1, "IdleCycleCompleted") && Current() == state)
                    {
                        // trickNum, read at the end of each cycle, chooses between a trick and
                        // another ride cycle.
                        Enter(animator.GetInteger("trickNum") != 0 ? "skate_trick" : "skate_ride");
                    }
                    break;
                case "skate_trick":
                    Event(before, 0.2f, "BeginInAirAnim");
                    Event(before, 0.8f, "EndInAirAnim");
                    if (Event(before, 1, "ResetTrickNumber") && Current() == state)
                    {
                        Enter("skate_ride");
                    }
                    break;
                case "skate_end":
                    if (Event(before, 0.5f, "EndAnimationCompleted") && Current() == state)
                    {
                        Enter("empty");
                    }
                    break;
            }
        }

        // Sends the event on the frame the clip time passes it, as an AnimationEvent does.
        private bool Event(float before, float at, string function, object argument = null)
        {
            // An event at 0 fires only on a state's first update, when before is still 0; any
            // other fires when at falls in (before, time]. For example, before 0.48 and time 0.51
            // fire the 0.5 wheel event.
            if (at == 0 ? before != 0 : !(before < at && at <= time))
            {
                return false;
            }
            // A null argument selects the SendMessage overload that passes no parameter.
            if (argument == null)
            {
                SendMessage(function);
            }
            else
            {
                SendMessage(function, argument);
            }
            return true;
        }

        private string Current()
        {
            // A null result matches no case in Update, so no events are sent until a listed state
            // is current again.
            return Array.Find(states, s => animator.GetCurrentAnimatorStateInfo(0).IsName(s));
        }

        private void Enter(string next)
        {
            // Setting state and time here means the next Update sees no change once the Animator
            // reports the new state, and that state's events start from 0.
            animator.Play(next);
            state = next;
            time = 0;
        }
    }
}
