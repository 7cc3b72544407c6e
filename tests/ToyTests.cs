/*
 * Drives each room toy through typed touches and checks the toy's state, the animal's state,
 * positions and shown animations over time. Room saves an adult cat, an optional puppy and the
 * chosen toys, resets process statics, fixes the random seed, and waits until the room is running,
 * so every test begins with the cat at x −3 and the toys at depth 1. Drop and Ride lift the cat by
 * its middle onto a point, and Tap hits a world point; all screen points are computed from the
 * camera at call time. Many asserts sample a value over several short waits and keep the maximum,
 * since motion peaks fall between frames.
 */
using System.Globalization;
using System.Linq;
using CalneNor;
using UnityEngine;
using Xunit;

// The room's toys, each from typed drags and taps: an adult cat starts at x -3 and the toys under
// test stand where the save puts them (z 1), as World.LoadData places bought toys.
public class ToyTests
{
    private static Play Room(params (ToyType toy, float x)[] toys) => Room(false, toys);

    // A room saved with an adult cat (and a puppy at x 6 when asked) and the toys, with the statics
    // a new process starts with (they survive scene loads, and so the tests).
    private static Play Room(bool dog, params (ToyType toy, float x)[] toys)
    {
        Play.NewProcess();
        SavedData.SetInt("tutorialMode", 1);
        SavedData.SetInt("cat", 3);
        // The x values are written without two decimals, unlike the room tests' seeds, and must
        // still load.
        SavedData.SetString("catx", "-3");
        SavedData.SetString("catz", "1");
        if (dog)
        {
            SavedData.SetInt("puppy", 3);
            SavedData.SetString("puppyx", "6");
        }
        foreach (var (toy, x) in toys)
        {
            // Each toy is saved as owned under its enum name, with x and depth under name + "x"
            // and name + "z".
            SavedData.SetInt(toy.ToString(), 1);
            SavedData.SetString(toy + "x", x.ToString(CultureInfo.InvariantCulture));
            SavedData.SetString(toy + "z", "1");
        }
        Random.InitState(1);
        var play = new Play(1);
        // The 3.6-second wait after Play lets the room finish loading before the test acts.
        play.Do("wait 1\nclick Play\nwait 3.6");
        return play;
    }

    private static AnimalBehaviour Cat => Pet(AnimalTypes.cat);

    /// <summary>
    /// Looks through active behaviours on each call, so the same animal is found again after it
    /// changes.
    /// </summary>
    private static AnimalBehaviour Pet(AnimalTypes type) => EngineLoop.Active<AnimalBehaviour>().First(a => a.animalData.type == type);

    /// <summary>
    /// The type must match exactly, so a component derived from T is not returned.
    /// </summary>
    private static T Get<T>() where T : Component => EngineLoop.Active<T>().First(c => c.GetType() == typeof(T));

    // Screen pixels of a world point, for typed commands.
    private static string At(Vector3 world)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(world);
        return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", s.x, s.y);
    }

    // Picks the cat up by its middle and lets go over the given point.
    private static void Drop(Play play, Vector3 at, AnimalBehaviour pet = null)
    {
        // The pause before moving makes this a pick-up, and the 0.4-second hold before release
        // gives the toy time to notice the animal over it.
        play.Do($"touch {At((pet ?? Cat).transform.position + Vector3.up * 0.6f)}\nwait 0.1\nmove {At(at)}\nwait 0.4\nrelease");
    }

    // Drops the cat on the toy and lets it land.
    private static T Ride<T>(Play play, float y = 0.3f) where T : Component
    {
        var toy = Get<T>();
        Drop(play, toy.transform.position + Vector3.up * y);
        // The 1.5-second wait covers the toy taking the animal in, so tests can assert the
        // Equipped state right after.
        play.Do("wait 1.5");
        return toy;
    }

    private static void Tap(Play play, Vector3 at) => play.Do($"tap {At(at)}\nwait 0.05");

    [Fact]
    public void TrampolineTakesADroppedAnimalBouncesItAndLetsItGoWithACooldown()
    {
        using var play = Room((ToyType.Trampoline, 0));
        var toy = Get<ToyTrampoline>();
        Drop(play, new Vector3(0, 0.3f, 1));
        // A dropped rider is taken by force and stays in Equipping until the 1.5-second wait ends.
        Assert.Equal(ToyState.Equipping, toy.state);
        Assert.Equal(EquipType.Force, toy.equipType);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Equipped, toy.state);
        Assert.Equal(AnimalState.InToy, Cat.state);
        float top = 0;
        // Samples the cat's height every tenth of a second for at most 4 seconds or until the ride
        // ends, keeping the highest point.
        for (int i = 0; i < 40 && toy.state == ToyState.Equipped; i++)
        {
            play.Do("wait 0.1");
            top = Mathf.Max(top, Cat.transform.position.y);
        }
        Assert.True(top > 1.5f, "bounced to " + top);
        // Polls in 0.05-second steps for up to 1.5 seconds for the toy to let go.
        for (int i = 0; i < 30 && toy.state != ToyState.Empty; i++)
        {
            play.Do("wait 0.05");
        }
        Assert.Equal(ToyState.Empty, toy.state);
        Assert.NotEqual(AnimalState.InToy, Cat.state);
        // For 2 seconds after letting go, the toy must stay empty on every check, even though the
        // cat lands next to it.
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            Assert.Equal(ToyState.Empty, toy.state);
        }
    }

    [Fact]
    public void AToyWithoutHoverFeedbackStillTakesAndLetsGoOfItsRider()
    {
        using var play = Room((ToyType.Trampoline, 0));
        // Removes the toy's hover feedback before the ride to show that taking and releasing a
        // rider do not depend on it.
        Get<ToyTrampoline>().hoverFeedback = null;
        var toy = Ride<ToyTrampoline>(play);
        Assert.Equal(ToyState.Equipped, toy.state);
        play.Do("wait 5");
        Assert.Equal(ToyState.Empty, toy.state);
    }

    [Fact]
    public void SwingSwingsItsRiderAndADragPushesIt()
    {
        using var play = Room((ToyType.Swing, 2));
        // The swing seat is higher, so the cat is dropped 1 unit above the toy instead of 0.3.
        var swing = Ride<ToySwing>(play, 1);
        Assert.Equal(ToyState.Equipped, swing.state);
        float min = 9, max = -9;
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            min = Mathf.Min(min, Cat.transform.position.x);
            max = Mathf.Max(max, Cat.transform.position.x);
        }
        // Over 2 seconds the cat's x must cover more than one unit as it swings.
        Assert.True(max - min > 1, "swung " + min + ".." + max);
        float before = swing.rb.angularVelocity;
        var seat = swing.toySnapPosition.position + Vector3.up * 0.6f;
        // A short drag to the right across the seat must change the swing body's spin; the ride
        // ends within 6.5 seconds.
        play.Do($"touch {At(seat)}\nwait 0.1\nmove {At(seat + Vector3.right * 0.1f)}\nmove {At(seat + Vector3.right * 0.2f)}\nrelease\nwait 0.05");
        Assert.NotEqual(before, swing.rb.angularVelocity);
        play.Do("wait 6.5");
        Assert.Equal(ToyState.Empty, swing.state);
    }

    [Fact]
    public void SlideLetsTheAnimalDownIn2DAndItWalksOnIn3D()
    {
        using var play = Room((ToyType.Slide, 2));
        var slide = Ride<ToySlide>(play, 1);
        Assert.Equal(AnimalState.InToy, Cat.state);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Empty, slide.state);
        // After sliding down, the cat must be back on 3D physics, with an enabled sphere collider
        // and no 2D body.
        Assert.NotNull(Cat.GetComponent<Rigidbody>());
        Assert.True(Cat.GetComponent<SphereCollider>().enabled);
        Assert.Null(Cat.GetComponent<Rigidbody2D>());
        Assert.NotEqual(AnimalState.InToy, Cat.state);
    }

    [Fact]
    public void SeesawRocksWhenBothSeatsAreTakenAndTheHighRiderJumps()
    {
        using var play = Room(true, (ToyType.Seesaw, 2));
        var seesaw = Get<ToySeesaw>();
        Drop(play, seesaw.seats[0].transform.position + Vector3.up * 0.3f);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Equipped, seesaw.seats[0].state);
        float tilt = seesaw.pivotTransform.eulerAngles.z;
        play.Do("wait 1");
        // One rider alone must not tip the seesaw: its angle stays the same over a second.
        Assert.Equal(tilt, seesaw.pivotTransform.eulerAngles.z);
        var dog = Pet(AnimalTypes.puppy);
        Drop(play, seesaw.seats[1].transform.position + Vector3.up * 0.3f, dog);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Equipped, seesaw.seats[1].state);
        // Tapping the cat once both seats are taken starts the rocking.
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        float top = 0, most = 0;
        for (int i = 0; i < 30; i++)
        {
            play.Do("wait 0.1");
            top = Mathf.Max(top, dog.transform.position.y - seesaw.seats[1].transform.position.y);
            // DeltaAngle handles the wrap at 360, so a swing from 350° to 10° counts as 20° and
            // not 340°.
            most = Mathf.Max(most, Mathf.Abs(Mathf.DeltaAngle(tilt, seesaw.pivotTransform.eulerAngles.z)));
        }
        // Over 3 seconds the seesaw must tilt more than 20° and the puppy on the high seat must
        // rise more than 1.2 units above its seat.
        Assert.True(most > 20, "rocked " + most);
        Assert.True(top > 1.2f, "jumped " + top);
    }

    [Fact]
    public void RockingHorseRocksATapRocksItHarderAndASwipeEndsTheRide()
    {
        using var play = Room((ToyType.RockingHorse, 2));
        var horse = Ride<ToyRockingHorse>(play);
        // Records the largest tilt from level over 3 seconds, sampled every tenth of a second.
        float Swing()
        {
            float most = 0;
            for (int i = 0; i < 30; i++)
            {
                play.Do("wait 0.1");
                most = Mathf.Max(most, Mathf.Abs(Mathf.DeltaAngle(0, horse.pivotTransform.eulerAngles.z)));
            }
            return most;
        }
        float calm = Swing();
        Assert.True(calm > 15, "rocked " + calm);
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        // A tap must raise the largest tilt by more than 10° over the calm ride.
        Assert.True(Swing() > calm + 10);
        var rider = Cat.transform.position + Vector3.up * 0.6f;
        // A fast swipe 2 units to the right across the rider, with no waits, must end the ride at
        // once, and the horse is empty 2 seconds later.
        play.Do($"touch {At(rider)}\nmove {At(rider + Vector3.right * 0.5f)}\nmove {At(rider + Vector3.right)}\nmove {At(rider + Vector3.right * 1.5f)}\nmove {At(rider + Vector3.right * 2)}\nrelease");
        Assert.Equal(ToyState.Removing, horse.state);
        play.Do("wait 2");
        Assert.Equal(ToyState.Empty, horse.state);
    }

    [Fact]
    public void PlaneFliesADroppedRiderAndATapStartsOneThatWalkedIn()
    {
        using var play = Room((ToyType.Plane, -1));
        var plane = Get<ToyPlane>();
        // The plane stands at x −1 and the cat is never dropped on it: the test polls for up to 60
        // seconds for the cat to walk in, which gives the Auto equip type.
        for (int i = 0; i < 120 && plane.state != ToyState.Equipped; i++)
        {
            play.Do("wait 0.5");
        }
        Assert.Equal(ToyState.Equipped, plane.state);
        Assert.Equal(EquipType.Auto, plane.equipType);
        Assert.DoesNotContain("spine PlaneFly", play.Show());
        // An animal that walked in does not take off by itself; the tap starts the flight and the
        // plane animator's fly state, and the ride is over within 12.5 seconds.
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        Assert.Contains("Plane(Clone)/PlaneSpine (-1, 0.6, 1) spine PlaneFly", play.Show());
        Assert.True(plane.animator.GetCurrentAnimatorStateInfo(0).IsName("plane_fly"));
        play.Do("wait 12.5");
        Assert.Equal(ToyState.Empty, plane.state);
        Assert.Contains("spine PlaneIdle", play.Show());
    }

    [Fact]
    public void CannonAimsWithTheFingerAndShootsTheAnimalOnRelease()
    {
        using var play = Room((ToyType.Cannon, 2));
        var cannon = Ride<ToyCannon>(play);
        Assert.Equal(CannonStates.Ready, cannon.cannonState);
        // Six seconds later the cannon still holds the cat, so it fires only on the player's
        // release.
        play.Do("wait 6");
        Assert.Equal(ToyState.Equipped, cannon.state);
        var mouth = Cat.transform.position + Vector3.up * 0.6f;
        // Dragging up and right of the cat tilts the barrel; DeltaAngle maps an angle such as 350°
        // to −10°, so the check reads the tilt as negative.
        play.Do($"touch {At(mouth)}\nwait 0.1\nmove {At(mouth + new Vector3(1, 1, 0))}\nwait 0.5");
        Assert.True(Mathf.DeltaAngle(0, cannon.pivotRotTransform.eulerAngles.z) < -10);
        play.Do("release\nwait 0.3");
        Assert.Equal(AnimalState.MidAir, Cat.state);
        // Three tenths of a second after release the cat is in the air, beyond x 2.5 and above
        // 1.5.
        Assert.True(Cat.transform.position.x > 2.5f && Cat.transform.position.y > 1.5f);
        play.Do("wait 3");
        Assert.Equal(ToyState.Empty, cannon.state);
        Assert.NotEqual(AnimalState.MidAir, Cat.state);
    }

    [Fact]
    public void SkateRidesOnItsClipEventsTricksOnATapAndEndsAfterItsCycles()
    {
        using var play = Room((ToyType.Skate, 2));
        var skate = Ride<ToySkate>(play);
        Assert.Equal(ToyState.Equipped, skate.state);
        play.Do("wait 0.6");
        // The skate runs its ride clip in either direction, depending on where it is heading.
        Assert.Matches("SkateSpine .* spine SkateRide(Left|Right)", play.Show());
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        // A tap sets a nonzero trick number, which is back at 0 within 1.5 seconds.
        Assert.NotEqual(0, skate.animator.GetInteger("trickNum"));
        bool inAir = false;
        for (int i = 0; i < 30; i++)
        {
            play.Do("wait 0.05");
            // Polls every 0.05 seconds for the cat's spine to be in its InTheAir animation while
            // the trick plays.
            inAir |= play.Show().Contains("Animal(Clone)/Spine") && Cat.skeletonAnimation.AnimationState.GetCurrent(0).Animation.Name == "InTheAir";
        }
        Assert.True(inAir);
        Assert.Equal(0, skate.animator.GetInteger("trickNum"));
        Assert.Equal(ToyState.Equipped, skate.state);
        play.Do("wait 6");
        Assert.Equal(ToyState.Empty, skate.state);
    }

    [Fact]
    public void TreadmillSpeedsUpOnTapsAndThrowsTheAnimalOffAtFullSpeed()
    {
        using var play = Room((ToyType.Treadmill, 2));
        var treadmill = Ride<ToyTreadmill>(play);
        Assert.Contains("TreadmillSpine (2, 0.2, 1) spine TreadmillRun", play.Show());
        for (int i = 0; i < 3; i++)
        {
            Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        }
        // Three taps give a count of 4, so getting on the treadmill already counts as one.
        Assert.Equal(4, treadmill.clickCounter);
        play.Do("wait 1");
        Assert.Contains("TreadmillSpine (2, 0.2, 1) spine TreadmillRunCrazy", play.Show());
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        // The next tap at full speed hands the cat to physics, clears the treadmill's animal and
        // frees the treadmill.
        Assert.Equal(AnimalState.PhysicsTakeOver, Cat.state);
        Assert.Null(treadmill.animal);
        play.Do("wait 0.5");
        // Within half a second the thrown cat lands left of x 1, away from the treadmill at x 2.
        Assert.True(Cat.transform.position.x < 1);
        Assert.Equal(ToyState.Empty, treadmill.state);
        int effects = EngineLoop.Active<DestroySelf>().Count();
        // Tapping the empty treadmill must add no new DestroySelf effect objects.
        Tap(play, treadmill.transform.position + Vector3.up * 0.2f);
        Assert.Equal(effects, EngineLoop.Active<DestroySelf>().Count());
    }

    [Fact]
    public void XylophoneAndDrumKeysPlayTheirNotesWhileAFakeAnimalPlays()
    {
        foreach (var type in new[] { ToyType.Xylophone, ToyType.Drums })
        {
            using var play = Room((type, 2));
            var cat = Cat;
            // Both toy types are found as ToyXylophone, and Single fails if more than one is
            // active.
            var toy = EngineLoop.Active<ToyXylophone>().Single();
            Drop(play, toy.transform.position + Vector3.up * 0.5f);
            play.Do("wait 1.5");
            Assert.False(cat.gameObject.activeSelf);
            Assert.Matches("FakeAnimal/FakeSpine .* skin cat", play.Show());
            Tap(play, toy.notes[3].transform.position);
            var note = EngineLoop.Active<AudioSource>().Single(a => a.clip == toy.notes[3].clip);
            Assert.True(note.isPlaying);
            // The fourth key sounds at 2^(6/12) ≈ 1.414 times its clip's pitch, six semitones up,
            // checked to three decimals.
            Assert.Equal(Mathf.Pow(2, 6 / 12f), note.pitch, 3);
            play.Do("wait 7");
            Assert.Equal(ToyState.Empty, toy.state);
            Assert.True(cat.gameObject.activeSelf);
        }
    }

    [Fact]
    public void BallPitFillsWithBallsAndATapMakesTheRiderJumpAndScatterThem()
    {
        using var play = Room((ToyType.BallPit, 2));
        var pit = Ride<ToyBallPit>(play);
        // Getting in fills the pit with 16 balls.
        Assert.Equal(16, EngineLoop.Active<BallPitBall>().Count());
        Assert.Equal(ToyState.Equipped, pit.state);
        Tap(play, Cat.transform.position + Vector3.up * 0.6f);
        float top = 0;
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            // Measures the rider's height from the pit's snap point, so the jump is counted above
            // the seat and not above the floor.
            top = Mathf.Max(top, Cat.transform.position.y - pit.toySnapPosition.position.y);
        }
        Assert.True(top > 1, "jumped " + top);
        play.Do("wait 6");
        Assert.Equal(ToyState.Empty, pit.state);
    }

    [Fact]
    public void BallFollowsTheFingerFliesWhenLetGoAndAnimalsChaseIt()
    {
        using var play = Room((ToyType.Ball, 0));
        var ball = Get<ToyBall>();
        var at = ball.transform.position + Vector3.up * 0.3f;
        // Lifts the ball 2 units while holding it and then lets go right after a short last move,
        // so the release gives it speed upward and gravity takes over.
        play.Do($"touch {At(at)}\nmove {At(at + Vector3.up)}\nwait 0.2\nmove {At(at + Vector3.up * 2)}\nwait 0.02\nrelease");
        Assert.True(ball.rb.velocity.y > 1 && ball.rb.useGravity);
        play.Do("wait 2.5");
        Assert.True(Cat.interestedInBall);
        float gap = Mathf.Abs(Cat.transform.position.x - ball.transform.position.x);
        play.Do("wait 1");
        // Within a second the cat must close some of the gap to the ball.
        Assert.True(Mathf.Abs(Cat.transform.position.x - ball.transform.position.x) < gap);
    }

    [Fact]
    public void OwlFollowsTheFingerAndFallsBackWhenLetGo()
    {
        using var play = Room((ToyType.Owl, 2));
        var owl = Get<ToyOwl>();
        var at = owl.transform.position + Vector3.up * 0.35f;
        // While held, the owl follows the finger to one unit left and two units up.
        play.Do($"touch {At(at)}\nmove {At(at + new Vector3(-1, 2, 0))}\nwait 0.3");
        Assert.True(owl.transform.position.y > 1.5f);
        play.Do("release\nwait 2");
        // After release it falls back to the floor, to the left of x 1.5.
        Assert.True(owl.transform.position.y < 0.1f && owl.transform.position.x < 1.5f);
    }

    [Fact]
    public void BoxDroppedOnAWalkingAnimalRidesItAndJumpsBackToTheFloor()
    {
        using var play = Room((ToyType.Box, 2));
        var box = Get<ToyBox>();
        // Waits up to 10 seconds for the cat to be walking, since the box is meant for a moving
        // animal.
        for (int i = 0; i < 40 && Cat.state != AnimalState.Walking; i++)
        {
            play.Do("wait 0.25");
        }
        play.Do($"touch {At(box.transform.position + Vector3.up * 0.3f)}\nwait 0.1\nmove {At(Cat.transform.position + Vector3.up * 1.7f)}\nwait 0.2");
        // The cat moves while the box is carried, so the target is taken again from its current
        // position before release.
        play.Do($"move {At(Cat.transform.position + Vector3.up * 1.7f)}\nwait 0.05\nrelease\nwait 1");
        Assert.Equal(box.animal, Cat);
        // The box must sit over the cat within 0.2 units and above 1.5 in height.
        Assert.True(Mathf.Abs(box.transform.position.x - Cat.transform.position.x) < 0.2f && box.transform.position.y > 1.5f);
        play.Do("wait 4");
        float top = 0;
        for (int i = 0; i < 15; i++)
        {
            play.Do("wait 0.1");
            top = Mathf.Max(top, box.transform.position.y);
        }
        // Once the ride is over, the box's jump back must stay below 2.4 units in height and end
        // on the floor.
        Assert.True(top < 2.4f && box.transform.position.y < 0.1f, "arc top " + top + ", ends at " + box.transform.position.y);
    }
}
