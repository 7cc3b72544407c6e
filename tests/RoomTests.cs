/*
 * Plays scene 1 as a user would, through a host that takes typed commands ("touch", "move",
 * "release", "tap", "click", "wait") and prints the scene as path, position and look lines that
 * the asserts search. Each test starts from a reset process via Launch, whose optional seed writes
 * saved keys before the scene loads, so the room builds from that data. The seed helpers write
 * keys in the shapes the room reads back: numbers with two decimals in invariant culture, and
 * times as DateTime strings. Screen points come from the main camera at the moment of the call, so
 * a test that pans with Look must take its points after panning.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CalneNor;
using UnityEngine;
using Xunit;

// The room (scene 1), played through the host from the menu with taps, drags and clicks.
public class RoomTests
{
    // A new install: empty saved data, and the statics a new process starts with (they survive
    // scene loads, and so the tests). seed writes what an earlier session saved.
    private static Play Launch(Action seed = null)
    {
        // Runs first so that statics left by an earlier test are cleared before the seed writes
        // anything; the seed then runs before new Play(1), which loads the scene that reads the
        // seeded keys.
        Play.NewProcess();
        seed?.Invoke();
        return new Play(1);
    }

    // A grown animal of the given type saved at x, z by an earlier session.
    private static void SaveAdult(AnimalTypes type, int id, float x, float z)
    {
        // The life stage is stored under the bare type name, for example "cat", and the id under
        // type + "Number"; the id is what FindAnimalByID and the bed-seat keys refer to.
        SavedData.SetInt(type.ToString(), (int)AnimalLifeTypes.Adult);
        SavedData.SetInt(type + "Number", id);
        SavedData.SetInt("animalId " + id + "_first_time_appear", 1);
        // Invariant culture with two decimals writes 5 as "5.00" on every machine; a comma decimal
        // separator would give "5,00", which the decorate test's "5.00" check would not match.
        SavedData.SetString(type + "x", x.ToString("0.00", CultureInfo.InvariantCulture));
        SavedData.SetString(type + "z", z.ToString("0.00", CultureInfo.InvariantCulture));
        // Every call sets this flag to 1, so any test that seeds an adult starts with it set.
        SavedData.SetInt("tutorialMode", 1);
    }

    /// <summary>
    /// Saves the bed of that kind as owned, with its floor position in the same "0.00" form as an
    /// animal's.
    /// </summary>
    private static void SaveBed(int type, float x, float z)
    {
        SavedData.SetInt("Bed" + type, 1);
        SavedData.SetString("Bed" + type + "x", x.ToString("0.00", CultureInfo.InvariantCulture));
        SavedData.SetString("Bed" + type + "z", z.ToString("0.00", CultureInfo.InvariantCulture));
    }

    // A seat of the bed taken by the animal with that id, its rest ending in the given minutes.
    private static void SaveSeat(int bed, int seat, int animal, int minutes)
    {
        SavedData.SetInt("BedSeat" + seat + "Active" + bed, 1);
        SavedData.SetInt("BedSeat" + seat + "Animal" + bed, animal);
        // The end time is DateTime.Now plus the minutes, in the current culture's default format;
        // a negative value such as -1 saves a rest that is already over when the room loads, and
        // the start time is always one minute ago.
        SavedData.SetString("BedSeat" + seat + bed, DateTime.Now.AddMinutes(minutes).ToString());
        SavedData.SetString("BedSeatStart" + seat + bed, DateTime.Now.AddMinutes(-1).ToString());
    }

    // The screen pixel a world point shows at, as "x y" for touch commands.
    private static string At(Vector3 world, float up = 0)
    {
        // Lifts the point by up world units before projecting, so a drag can grab an animal by its
        // body rather than at its feet; the result is rounded to whole pixels.
        Vector3 s = Camera.main.WorldToScreenPoint(world + Vector3.up * up);
        return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", s.x, s.y);
    }

    // Waits on the clock, for the timers that read DateTime.Now.
    private static void Clock(Play play, float seconds)
    {
        // Paced is on only for this one wait and is switched off right after, so later waits in
        // the test keep the host's default timing.
        play.Runner.Paced = true;
        play.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
        play.Runner.Paced = false;
    }

    // Drags empty space so that the camera centres on x, as far as the room allows.
    private static void Look(Play play, float x)
    {
        // The drag is 108 screen pixels per world unit, and the finger moves opposite to the
        // camera. Example: camera at 0 and x = 3 gives 324 pixels, so the drag goes from 960 to
        // 636 at height 950, a row the tests treat as empty floor.
        float pixels = (x - Camera.main.transform.position.x) * 108;
        play.Do(string.Format(CultureInfo.InvariantCulture, "touch 960 950\nmove {0:0} 950\nrelease", 960 - pixels));
    }

    /// <summary>
    /// Polls in one-second steps and stops as soon as done is true, so seconds is an upper bound on
    /// waiting; the final assert fails the test if the condition never held.
    /// </summary>
    private static void WaitFor(Play play, Func<bool> done, int seconds)
    {
        for (int i = 0; i < seconds && !done(); i++)
        {
            play.Do("wait 1");
        }
        Assert.True(done());
    }

    private static AnimalBehaviour Adult()
    {
        // Tests that seed one adult take it as the first entry of the world's animal list.
        return World.instance.animals[0];
    }

    [Fact]
    public void FirstRunGivesAnEggAndALaterStartRestoresIt()
    {
        using var play = Launch();
        // On a new install the menu is showing, and the room appears only after Play.
        Assert.Contains("Menu/Play", play.Show());
        play.Do("click Play\nwait 1.5");
        // With no saved data, entering the room creates one egg at (0, 0, 2.5).
        Assert.Contains("AnimalBaby(Clone)/Egg (0, 0, 2.5) spine EggIdle skin cat", play.Show());
        // Written straight into saved data while in the room, so the second entry must show it in
        // the coin bar.
        SavedData.SetInt("Coins", 7);

        play.Do("click Back\nwait 1\nclick Play\nwait 1.5");
        string shown = play.Show();
        // Re-entering from the menu must restore the one egg, not add a second.
        Assert.Single(World.instance.babyAnimals);
        // Only the depth is matched by a pattern; the rest of the line must be unchanged from the
        // first entry.
        Assert.Matches(@"AnimalBaby\(Clone\)/Egg \(0, 0, [0-9.]+\) spine EggIdle skin cat", shown);
        Assert.Contains("CoinsText (1540, 1000, 0) text \"7\"", shown);
    }

    [Fact]
    public void TheEggCracksWhenItsTimeIsUpAndTapsHatchIt()
    {
        using var play = Launch();
        // 960 378 is the screen point where the egg shows; a tap before its time is up must leave
        // it idle.
        play.Do("click Play\nwait 1\ntap 960 378\nwait 0.6");
        Assert.Contains("spine EggIdle", play.Show());
        // The egg's timer reads DateTime.Now, so this wait uses the clock rather than frame time.
        Clock(play, 3.5f);
        Assert.Contains("spine EggHatch", play.Show());
        // Three taps a little over half a second apart turn a cracked egg into a newborn in the
        // same spot.
        play.Do("tap 960 378\nwait 0.6\ntap 960 378\nwait 0.6\ntap 960 378\nwait 0.6");
        Assert.Contains("AnimalBaby(Clone)/Newborn (0, 0, 2.5) spine NewbornAwake skin cat", play.Show());
    }

    [Fact]
    public void TheMilkBottleFeedsTheNewbornAndATapGrowsIt()
    {
        using var play = Launch();
        play.Do("click Play\nwait 1");
        Clock(play, 3.5f);
        // After hatching, the 8-second wait is what lets the milk bottle appear in the corner.
        play.Do("tap 960 378\nwait 0.6\ntap 960 378\nwait 0.6\ntap 960 378\nwait 8");
        Assert.Contains("MilkBottle (1550, 150, 0) image MilkBottle", play.Show());
        // The bottle is dragged from its icon through a midpoint and released over the newborn at
        // 960 378.
        play.Do("touch 1550 150\nmove 1200 300\nmove 960 378\nrelease\nwait 1");
        Assert.Contains("spine NewbornEat", play.Show());
        play.Do("wait 8");
        // After feeding and 8 more seconds, the newborn shows the grow-up bubble, and the next tap
        // grows it.
        Assert.Contains("sprite bubble_Growup", play.Show());

        play.Do("tap 960 378\nwait 1");
        string shown = play.Show();
        Assert.Contains("Game/Animal(Clone)/Spine (0, 0, 2.5)", shown);
        Assert.Contains("GameUI/Games", shown);
        // Growing up leaves two item gift boxes and one coin gift box, removes the baby object,
        // and saves 3 under "cat".
        Assert.Equal(2, shown.Split('\n').Count(l => l.Contains("GiftBox(Clone)/Looks/GiftItem")));
        Assert.Contains("GiftBox(Clone)/Looks/GiftCoins", shown);
        Assert.DoesNotContain("AnimalBaby", shown);
        Assert.Equal(3, SavedData.GetInt("cat"));
    }

    [Fact]
    public void AHungryAdultWaitsAndEatsFromTheFoodBox()
    {
        using var play = Launch(() => SaveAdult(AnimalTypes.cat, 0, 0, 1));
        play.Do("click Play\nwait 1");
        var cat = Adult();
        // Hunger comes with time, so the test polls for up to 200 seconds instead of waiting a
        // fixed span.
        WaitFor(play, () => cat.state == AnimalState.WaitingForFood, 200);
        Assert.Contains("Animal(Clone)/MindBubble/Icon", play.Show());
        Assert.Contains("sprite bubble_AdultEat", play.Show());
        // Centres the camera on the cat first so that the drop point computed from its position is
        // on screen.
        Look(play, cat.transform.position.x);
        // Drags from the food box icon at 1750 150 and drops 0.6 units above the cat; the box is
        // hidden while the cat eats and returns to None within 5 seconds.
        play.Do("touch 1750 150\nmove 1400 300\nmove " + At(cat.transform.position, 0.6f) + "\nrelease\nwait 0.1");
        Assert.Equal(AnimalState.Eating, cat.state);
        Assert.Equal(ItemState.Hidden, World.instance.uiFoodBox.state);
        play.Do("wait 5");
        Assert.NotEqual(AnimalState.Eating, cat.state);
        Assert.Equal(ItemState.None, World.instance.uiFoodBox.state);
    }

    [Fact]
    public void TrashFromTimeAwayIsCleanedByATap()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, 0, 1);
            // A last time 16 minutes back makes the room create three pieces of trash on load.
            SavedData.SetString("LastTime", DateTime.Now.AddMinutes(-16).ToString());
        });
        play.Do("click Play\nwait 1");
        Assert.Equal(3, World.instance.listTrash.list.Count);
        // Takes the first trash object and its scene path, so the test can check that panning puts
        // it in the printed scene before tapping it.
        var trash = World.instance.gameParent.GetComponentsInChildren<Touchable>().First(t => t.type == TouchableTypes.Trash);
        string name = GameHost.Show.Path(trash.transform);
        Look(play, trash.transform.position.x);
        Assert.Contains(name, play.Show());
        play.Do("tap " + At(trash.transform.position) + "\nwait 0.1");
        Assert.Equal(2, World.instance.listTrash.list.Count);
        // One tap removes the piece from the in-memory list, from the saved "TrashList" JSON and
        // from the scene, leaving 2 in each.
        Assert.Equal(2, JsonUtility.FromJson<TrashList>(SavedData.GetJSON("TrashList")).list.Count);
        Assert.Equal(2, World.instance.gameParent.GetComponentsInChildren<Touchable>().Count(t => t.type == TouchableTypes.Trash));
    }

    [Fact]
    public void EarnedCoinsFlyIntoTheBarAndAreSaved()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, 5, 1);
            SavedData.SetInt("Coins", 4);
            // A saved trash entry at x 2, z 0.5 that carries 5 coins; the cat stands at x 5 so it
            // is not under the tap.
            SavedData.SetJSON("TrashList", "{\"list\":[{\"x\":2.0,\"z\":0.5,\"type\":3,\"coinAmount\":5}]}");
        });
        play.Do("click Play\nwait 1");
        Assert.Contains("CoinsText (1540, 1000, 0) text \"4\"", play.Show());
        // The camera starts at x 0, so world x 2 lands at 960 + 2 × 108 = 1176 on screen.
        play.Do("tap 1176 324\nwait 0.2");
        string flying = play.Show();
        Assert.Contains("Canvas/Coin(Clone)", flying);
        // While the coin flies the bar still reads 4; it changes to 9 (4 + 5) only once the coin
        // has arrived and been removed.
        Assert.Contains("CoinsText (1540, 1000, 0) text \"4\"", flying);
        play.Do("wait 0.5");
        Assert.Contains("CoinsText (1540, 1000, 0) text \"9\"", play.Show());
        Assert.DoesNotContain("Canvas/Coin(Clone)", play.Show());

        play.Do("click Back\nwait 1");
        // Going back to the menu writes the save file; spaces are removed so the match does not
        // depend on the JSON's spacing.
        Assert.Contains("\"Coins\",\"v\":\"9\"", File.ReadAllText(Path.Combine(play.DataDir, SavedData.FILE_NAME)).Replace(" ", ""));
    }

    [Fact]
    public void GiftBoxesOpenOnATapIntoCoinsAnItemOrTheMachine()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, -6, 1);
            SaveAdult(AnimalTypes.puppy, 1, 6, 1);
            // Sets the exit time to two hours ago in Unix seconds; together with the one saved
            // gift, the room ends up with three gift boxes, one of each type looked up below.
            SavedData.SetInt("appExitTime", (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - 7200);
            SavedData.SetJSON("GiftList", "{\"list\":[{\"x\":0,\"z\":1,\"type\":1,\"coinAmount\":0,\"giftIndex\":2}]}");
        });
        play.Do("click Play\nwait 1");
        var gifts = World.instance.gameParent.GetComponentsInChildren<Giftbox>();
        Assert.Equal(3, gifts.Length);
        Assert.Equal(3, World.instance.listGifts.list.Count);
        // Single fails the test if more than one box, or none, has the given type.
        Func<GiftboxType, Giftbox> gift = type => gifts.Single(g => g.type == type);
        Assert.DoesNotContain("ItemsDisplay/Item2", play.Show());

        // Taps half a unit above each box. The coin box opens a bonus popup showing 10, a tap at
        // the screen centre closes it, and the bar then reads 10.
        play.Do("tap " + At(gift(GiftboxType.Coins).transform.position, 0.5f) + "\nwait 0.5");
        Assert.Contains("BonusCoinsPopup(Clone)/BonusPanel/BonusAmount", play.Show());
        Assert.Contains("text \"10\"", play.Show());
        play.Do("tap 960 540\nwait 1");
        Assert.DoesNotContain("BonusCoinsPopup", play.Show());
        Assert.Contains("CoinsText (1540, 1000, 0) text \"10\"", play.Show());

        play.Do("tap " + At(gift(GiftboxType.ItemLevel).transform.position, 0.5f) + "\nwait 0.5");
        // The item box shows Item2 on the items display, which was absent before the tap.
        Assert.Contains("ItemsDisplay/Item2 (-1, 2.5, 4) sprite Item2", play.Show());

        play.Do("tap " + At(gift(GiftboxType.MatchingMachine).transform.position, 0.5f) + "\nwait 0.5");
        Assert.Contains("Game/MatchingMachine(Clone)/MachineSpine", play.Show());
        // The machine box adds the machine to the room and saves its flag, and after three opens
        // no gift is left in the list or in the scene.
        Assert.Equal(1, SavedData.GetInt("MatchingMachine"));
        Assert.Empty(World.instance.listGifts.list);
        Assert.Empty(World.instance.gameParent.GetComponentsInChildren<Giftbox>());
    }

    [Fact]
    public void ADroppedAnimalSleepsInBedOrFallsAndWalksAndWalksIntoBedsItself()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, 0, 1);
            SaveBed(0, 3, 1);
        });
        play.Do("click Play\nwait 1");
        var cat = Adult();
        var bed = World.instance.beds[0].GetComponent<BedBehaviour>();
        // The bed was saved at x 3, which is screen x 960 + 3 × 108 = 1284; the hold before moving
        // makes this a pick-up, and the drop lands in seat 0.
        play.Do("touch " + At(cat.transform.position, 0.6f) + "\nwait 0.3\nmove 1100 400\nmove 1284 378\nwait 0.3\nrelease\nwait 3");
        Assert.Equal(AnimalState.InBed, cat.state);
        Assert.Same(cat, bed.animals[0]);
        Assert.Contains("Game/Bed0(Clone)/Animal(Clone)/Spine", play.Show());
        Assert.Contains("spine Lay skin cat", play.Show());
        // The seat timer starts at ten seconds, which is why the clock wait below is 10.5 seconds
        // plus a few frame seconds for the animal to leave.
        Assert.Contains("Bed0(Clone)/Seats/Timer0/Text (2.4, 1.8, 1) text \"<mspace=0.6em>00:10\"", play.Show());
        Clock(play, 10.5f);
        play.Do("wait 3");
        Assert.Null(bed.animals[0]);
        Assert.Contains("Game/Animal(Clone)/Spine", play.Show());
        // When the rest ends, the seat is emptied and its saved active flag goes back to 0.
        Assert.Equal(0, SavedData.GetInt("BedSeat0Active0"));

        // Dropping high in empty space at 700 700 puts the animal in GetBackUp above 2 units;
        // within 2 seconds it is back on the floor walking or waiting.
        play.Do("touch " + At(cat.transform.position, 0.6f) + "\nwait 0.3\nmove 700 700\nwait 0.3\nrelease\nwait 0.1");
        Assert.Equal(AnimalState.GetBackUp, cat.state);
        Assert.True(cat.transform.position.y > 2);
        play.Do("wait 2");
        Assert.Contains(cat.state, new[] { AnimalState.Walking, AnimalState.Waiting });
        Assert.True(cat.transform.position.y < 0.1f);

        play.Do("wait 60");
        Look(play, 3);
        // After a minute, a drop onto the bed from 2.5 units above must put the cat in bed through
        // a collision, as enterOnCollision shows.
        play.Do("touch " + At(cat.transform.position, 0.6f) + "\nwait 0.3\nmove " + At(bed.transform.position, 2.5f) + "\nwait 0.5\nrelease\nwait 3");
        Assert.Equal(AnimalState.InBed, cat.state);
        Assert.True(cat.bedData.enterOnCollision);
    }

    [Fact]
    public void AnimalsWanderMeetAndTalk()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, -1, 1);
            SaveAdult(AnimalTypes.puppy, 1, 1, 1);
        });
        // Where they wander is random: a fixed seed makes the meeting repeatable.
        UnityEngine.Random.InitState(1);
        play.Do("click Play\nwait 1");
        var cat = World.instance.animals[0];
        var puppy = World.instance.animals[1];
        Vector3 start = cat.transform.position;
        // Either animal can start a talk, so the test waits up to 300 seconds for a dialog on
        // either one.
        WaitFor(play, () => cat.dialog != null || puppy.dialog != null, 300);
        Assert.Contains("sprite emoji", play.Show());
        Assert.NotEqual(start, cat.transform.position);
    }

    [Fact]
    public void DraggingEmptySpaceOrHoldingAnArrowPansTheRoom()
    {
        using var play = Launch(() => SaveAdult(AnimalTypes.cat, 0, 0, 1));
        play.Do("click Play\nwait 1");
        var camera = Camera.main.transform;
        Assert.Equal(0, camera.position.x, 2);
        // A drag of 960 − 744 = 216 pixels, in two steps, moves the camera 216 / 108 = 2 units
        // right.
        play.Do("touch 960 950\nmove 860 950\nmove 744 950\nrelease");
        Assert.Equal(2, camera.position.x, 2);
        play.Do("touch 960 950\nmove 500 950\nrelease");
        // A further 460-pixel drag would take the camera to about 6.26, so it stops at the right
        // limit 12 − 5 × 16 / 9 ≈ 3.11.
        Assert.Equal(12 - 5 * 16 / 9f, camera.position.x, 2);

        // Holding at 60 540 on the left edge pans left while the touch lasts; the second check
        // shows the camera still moving after a quarter second.
        play.Do("touch 60 540\nwait 0.25");
        float held = camera.position.x;
        play.Do("wait 0.25\nrelease");
        Assert.True(camera.position.x < held);
        Assert.True(camera.position.x < 1);
        play.Do("touch 60 540\nwait 2\nrelease");
        // Two seconds of holding reaches the left limit, −3.11, the mirror of the right one.
        Assert.Equal(-12 + 5 * 16 / 9f, camera.position.x, 2);
    }

    [Fact]
    public void DecorateModeMovesABedAndSavesWhereItWent()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, -6, 1);
            SaveBed(0, 3, 1);
            SavedData.SetInt("MatchingMachine", 1);
            SavedData.SetString("MatchingMachinex", "-3.00");
            SavedData.SetString("MatchingMachinez", "2.00");
        });
        // Decorate mode moves the room's objects under "Decorate/" and shows none under "Game/"
        // until Done.
        play.Do("click Play\nwait 1\nclick Decorate\nwait 0.1");
        string shown = play.Show();
        Assert.Contains("Decorate/Bed0(Clone)/BedSprite (3, 0.3, 1)", shown);
        Assert.Contains("Decorate/MatchingMachine(Clone)", shown);
        Assert.DoesNotContain("\nGame/", shown);
        Assert.Contains("DecorateUI/DecorateDone", shown);

        // The bed sprite at 1284 367 is dragged 216 pixels right and 54 pixels up, which at 108
        // pixels per unit moves it 2 units in x and 0.5 in depth: from (3, 0.3, 1) to (5, 0.3,
        // 1.5).
        play.Do("touch 1284 367\nmove 1400 400\nmove 1500 421\nrelease\nwait 0.1");
        Assert.Contains("Decorate/Bed0(Clone)/BedSprite (5, 0.3, 1.5)", play.Show());
        play.Do("click DecorateDone\nwait 1.1");
        Assert.Contains("Game/Bed0(Clone)/BedSprite (5, 0.3, 1.5)", play.Show());
        Assert.DoesNotContain("\nDecorate/", play.Show());
        // Done saves the new place in the same two-decimal form that SaveBed writes.
        Assert.Equal("5.00", SavedData.GetString("Bed0x"));
        Assert.Equal("1.50", SavedData.GetString("Bed0z"));
    }

    [Fact]
    public void TheSpawnPanelPlacesAToyAndABedThatALaterStartRestores()
    {
        using var play = Launch(() => SaveAdult(AnimalTypes.cat, 0, -6, 1));
        // Picking a toy from the spawn panel enters decorate mode with that toy placed there; Done
        // is needed before the next item can be picked.
        play.Do("click Play\nwait 1\nclick ShopFake\nclick Swing\nwait 0.1");
        Assert.True(World.instance.decorateMode);
        Assert.Contains("Decorate/Swing(Clone)/SwingLook", play.Show());
        play.Do("click DecorateDone\nclick Bed1\nclick DecorateDone\nwait 0.1");
        Assert.Equal(1, SavedData.GetInt("Swing"));
        Assert.Equal(1, SavedData.GetInt("Bed1"));
        // Statics survive scene loads, so the flag is cleared, as going back to the menu leaves
        // it, before the scene is started again to show what was saved.
        World.inGame = false;
        play.Runner.Start(1);
        play.Do("click Play\nwait 1");
        string shown = play.Show();
        Assert.Contains("Game/Swing(Clone)/SwingLook", shown);
        Assert.Contains("Game/Bed1(Clone)/BedSprite", shown);
    }

    [Fact]
    public void BackGoesToTheMenuAndQuittingSaves()
    {
        using var play = Launch();
        string file = Path.Combine(play.DataDir, SavedData.FILE_NAME);
        play.Do("click Play\nwait 1.5");
        // Nothing is written to disk while playing; the file appears only when going back to the
        // menu.
        Assert.False(File.Exists(file));
        play.Do("click Back\nwait 1");
        string shown = play.Show();
        Assert.Contains("Canvas/Menu/Play", shown);
        Assert.DoesNotContain("GameUI", shown);
        Assert.DoesNotContain("AnimalBaby", shown);
        Assert.False(World.inGame);
        Assert.Contains("\"k\":\"cat\"", File.ReadAllText(file));
        // Going back saves the animal data without an exit time; only quitting the app adds
        // "appExitTime".
        Assert.DoesNotContain("appExitTime", File.ReadAllText(file));

        play.Runner.Quit();
        Assert.Contains("appExitTime", File.ReadAllText(file));
    }

    // A later start puts a sleeping animal back in its seat even when an earlier seat's animal is
    // gone, its rest over or not, and restores depths without rounding them to whole units.
    [Fact]
    public void ALaterStartRestoresSeatsPastAMissingAnimalAndKeepsFractionalDepths()
    {
        using var play = Launch(() =>
        {
            SaveAdult(AnimalTypes.cat, 0, 0, 1);
            SaveAdult(AnimalTypes.puppy, 1, 2, 1);
            SaveAdult(AnimalTypes.cow, 2, -2, 1);
            SaveBed(0, 3, 1);
            // Animal 9 is never seeded, so seat 0 of each bed points at an animal that is not in
            // the room; on bed 0 that rest is already over, on bed 2 it is not.
            SaveSeat(0, 0, 9, -1);
            SaveSeat(0, 1, 0, 1);
            SaveBed(2, -5, 1);
            SaveSeat(2, 0, 9, 1);
            SaveSeat(2, 1, 1, 1);
        });
        play.Do("click Play\nwait 1");
        var bed = World.instance.beds[0].GetComponent<BedBehaviour>();
        // Both restored animals land in seat 1 of their beds and the seat held by the absent
        // animal is saved as inactive; bed 2 is the second bed loaded, so it is beds[1].
        Assert.Same(World.instance.FindAnimalByID(0), bed.animals[1]);
        Assert.Equal(AnimalState.InBed, bed.animals[1].state);
        Assert.Contains("Bed0(Clone)/Seats/Timer1/Text", play.Show());
        Assert.Equal(0, SavedData.GetInt("BedSeat0Active0"));
        var bed2 = World.instance.beds[1].GetComponent<BedBehaviour>();
        Assert.Same(World.instance.FindAnimalByID(1), bed2.animals[1]);
        Assert.Equal(0, SavedData.GetInt("BedSeat0Active2"));

        Assert.Contains(World.instance.animals, a => a.transform.position.z % 1 != 0);
    }

    [Fact]
    public void NoMachineGiftComesWhenEveryKindAlreadyLives()
    {
        using var play = Launch(() =>
        {
            // Index 0 of the animal types is skipped, and each type i is saved as an adult with id
            // i at x −8 + i; 18 animals must load.
            for (int i = 1; i < Enum.GetNames(typeof(AnimalTypes)).Length; i++)
            {
                SaveAdult((AnimalTypes)i, i, -8 + i, 1);
            }
        });
        play.Do("click Play\nwait 1");
        Assert.Equal(18, World.instance.animals.Count);
        // With every kind already in the room, no gift box appears and the machine stays locked in
        // the save.
        Assert.Empty(World.instance.gameParent.GetComponentsInChildren<Giftbox>());
        Assert.Equal(0, SavedData.GetInt("MatchingMachineUnlocked"));
    }
}
