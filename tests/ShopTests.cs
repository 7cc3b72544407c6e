/*
 * Covers scene 1's shop, popups, breeding machine, games list, trophy and painting display,
 * settings and purchase buttons, each driven through the same typed-command host as the room
 * tests. Menu resets the process, fixes the random seed and writes each "key=value" pair as a
 * saved string before the scene loads, and Room then presses Play. Machine and games tests also
 * restart the scene mid-test to check that saved state is read back. Statics set directly in a
 * test, such as the account value, are reset in the test itself because they outlive scene loads.
 */
using System.IO;
using System.Linq;
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scene 1's shop, popups, machine, games list, display and settings, played through the host.
public class ShopTests
{
    // A fresh room with these saved keys ("key=value"), started from the menu.
    private static Play Room(params string[] saved)
    {
        return Menu(saved).Do("click Play\nwait 1.5");
    }

    private static Play Menu(params string[] saved)
    {
        Play.NewProcess();
        // A fixed seed makes the room's random choices, such as wander targets, repeat from run to
        // run.
        Random.InitState(7);
        foreach (var pair in saved)
        {
            var kv = pair.Split('=');
            // Values are written as strings, even numeric ones such as "Coins=500"; only the parts
            // before and after the first '=' are used.
            SavedData.SetString(kv[0], kv[1]);
        }
        return new Play(1).Do("wait 0.1");
    }

    private static World World0 => World.instance;

    // Touches the animal of that kind where it stands now and drops it at (x, y) on the screen.
    private static string Drag(AnimalTypes type, int x, int y)
    {
        // Takes the first animal of that type in the world list and grabs it 0.3 units above its
        // feet.
        var animal = World0.animals.First(a => a.animalData.type == type);
        Vector3 at = Camera.main.WorldToScreenPoint(animal.transform.position + Vector3.up * 0.3f);
        // Moves through the midpoint between the animal and the target at the target's height,
        // then holds 0.3 seconds before releasing so the drop counts as a drag and not a tap.
        return string.Format("touch {0:0} {1:0}\nmove {2} {3}\nmove {4} {5}\nwait 0.3\nrelease\nwait 0.5",
            at.x, at.y, (at.x + x) / 2, y, x, y);
    }

    [Fact]
    public void ShopSellsForCoinsAndRefusesWhatTheyDoNotCover()
    {
        using var play = Room("Coins=500");
        play.Do("click ShopButton\nclick BuyPuppy\nwait 0.2");
        // A puppy costs 100 of the 500 coins; it arrives as a newborn and its stage is saved as 0.
        Assert.Equal(400, SavedData.GetInt("Coins"));
        Assert.Equal(0, SavedData.GetInt("puppy", -1));
        Assert.Contains(World0.newborns, b => b.animalData.type == AnimalTypes.puppy);
        play.Do("click ShopButton\nclick BuyPanda\nwait 0.2");
        // The panda takes 350 of the 400 left and sets its own "ShopPanda" flag.
        Assert.Equal(50, SavedData.GetInt("Coins"));
        Assert.Equal(1, SavedData.GetInt("ShopPanda"));
        Assert.Contains(World0.newborns, b => b.animalData.type == AnimalTypes.panda);

        // With 50 coins, the bunny and the deer claim are both refused; the coins stay at 50 and
        // the coin bar and purchase button start flashing.
        play.Do("click ShopButton\nclick BuyBunny\nclick ClaimDeer\nwait 0.1");
        Assert.Equal(50, SavedData.GetInt("Coins"));
        Assert.DoesNotContain(World0.newborns, b => b.animalData.type == AnimalTypes.bunny);
        Assert.Equal(LerpState.Lerp, World0._coinsBar.lerpColor.lerpState);
        Assert.Equal(LerpState.Lerp, World0.IAPobject.lerpColor.lerpState);
        Assert.DoesNotContain(World0.newborns, b => b.animalData.type == AnimalTypes.deer);
        play.Do("click ShopClose");
        Assert.DoesNotContain("Canvas/Shop/", play.Show());
    }
    [Fact]
    public void PopupsPayThroughTheVideoCallbackAndGiveTheRoomBack()
    {
        long away = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 7200;
        using var play = Room("cat=3", "catx=-5.00", "puppy=0", "puppyNumber=1", "puppyx=4.00", "AnimalId=2", "appExitTime=" + away);
        // World x 4 with the camera at 0 is 960 + 4 × 108 = 1392, where the saved puppy egg
        // stands; watching the video pays only through its callback, so the saved minutes change
        // after the extra second and not within the first 0.2.
        play.Do("tap 1392 380\nwait 0.1\nclick WatchAd\nwait 0.2");
        Assert.Equal(0, SavedData.GetInt("EggSkipMinutes1"));
        play.Do("wait 1");
        Assert.Equal(120, SavedData.GetInt("EggSkipMinutes1"));
        // A destroyed Unity object compares equal to null with ==, which is why this is not
        // Assert.Null.
        Assert.True(World0.watchAdToSpeedupPopup == null);

        play.Do("click AddCoins\nwait 0.1\nclick WatchAd\nwait 1.5");
        // The add-coins video pays 50 and clears the popup flag; the third popup adds 10 more.
        Assert.Equal(50, SavedData.GetInt("Coins"));
        Assert.False(World0.popupActive);

        play.Do("tap 960 380\nwait 0.1\nclick WatchAd\nwait 1.5");
        Assert.Equal(60, SavedData.GetInt("Coins"));
        Assert.DoesNotContain("Popup", play.Show());
    }
    [Fact]
    public void MachineJudgesPairsBreedsAndResumesAfterARestart()
    {
        var saved = new[] { "cat=3", "catx=-5.00", "catNumber=0", "puppy=3", "puppyx=5.00", "puppyNumber=1", "bunny=3",
            "bunnyx=-3.00", "bunnyNumber=2", "AnimalId=3", "MatchingMachine=1", "MatchingMachinez=3.00", "MatchingMachineUnlocked=1" };
        using var play = Room(saved);
        play.Do("wait 1.5");
        string shown = play.Show();
        // With these three adults, the hint above the machine shows a cat and a sheep as the
        // result.
        Assert.Contains("MatchingHint/HintAnimal1 (-1, 4, 2.8) sprite cat", shown);
        Assert.Contains("MatchingHint/HintResult (1, 4, 2.8) sprite sheep", shown);

        // cat into pod 1, bunny into pod 2: no pair; bunny out, puppy in: sheep.
        play.Do(Drag(AnimalTypes.cat, 798, 389));
        play.Do(Drag(AnimalTypes.bunny, 1122, 389));
        Machine machine = World0.machine;
        Assert.Equal(MachineResults.Wrong, machine.result);
        // Drags the bunny from pod 2 out to 1300 so the puppy can take its place; cat and puppy
        // make a correct pair whose egg slot shows the sheep.
        play.Do("touch 1122 440\nmove 1200 389\nmove 1300 389\nwait 0.3\nrelease\nwait 0.5");
        play.Do(Drag(AnimalTypes.puppy, 1122, 389));
        Assert.Equal(MachineResults.Correct, machine.result);
        Assert.Equal("sheep", machine.machineSpineObj.skeleton.FindSlot("eggs").Attachment.Name);
        Assert.Contains("MachineSpine (0, 0, 3) spine MachineCorrect", play.Show());

        // The tap starts the machine; the scene is then restarted with the in-game flag cleared,
        // and after 4 seconds the sheep baby is in the room, the count saved as 1 and the machine
        // inactive.
        play.Do("tap 960 345\nwait 0.5");
        Assert.True(machine.working);
        World.inGame = false;
        play.Runner.Start(1);
        play.Do("click Play\nwait 4");
        Assert.Contains(World0.babyAnimals, b => b.animalData.type == AnimalTypes.sheep);
        Assert.Equal(1, SavedData.GetInt("MatchingCount"));
        Assert.Equal(0, SavedData.GetInt("MatchingMachineActive"));

        play.Do("tap 960 454\nwait 0.5");
        // The tap at 960 454 opens the scheme popup, whose first row must now show the found
        // recipe.
        var row = World0.machineSchemePopup.items[0];
        Assert.True(row.gameObject.activeInHierarchy);
        Assert.Equal("cat", row.spineObject1.Skeleton.Skin.Name);
        Assert.Equal("sheep", row.spineResult.Skeleton.Skin.Name);
    }
    [Fact]
    public void GamesListPlaysUnlockedGamesAndNotificationsTakeTurns()
    {
        using var play = Room("cat=3", "catx=-5.00", "puppy=3", "puppyx=5.00", "puppyNumber=1", "AnimalId=2", "GamesUnlocked=1", "Coins=100");
        // At start the shop notification shows the puppy egg while the games notification is not
        // yet enabled.
        Assert.Contains("ShopNotification/Placeholder (1820, 760, 0) image egg_puppy", play.Show());
        Assert.NotEqual(NotificationState.Enabled, World0.gamesManager.gamesNotification.state);
        play.Do("wait 11");
        Assert.Equal(NotificationState.Disabled, World0.shopController.newItemNotification.state);
        // The shop notification has gone off by 11 seconds; the games notification turns on only
        // after the 50 more.
        play.Do("wait 50");
        Assert.Equal(NotificationState.Enabled, World0.gamesManager.gamesNotification.state);
        Assert.Contains("GamesNotification/Placeholder (300, 880, 0) image game_Jumper", play.Show());

        play.Do("click Games\nclick LockedBasketball");
        // Clicking a locked game makes its lock display flash instead of starting it.
        Assert.Equal(LerpState.Lerp, World0.gamesManager.lockData[2].displayObject.GetComponent<LerpColor>().lerpState);
        play.Do("click PlayBasketball\nwait 1");
        // Asking for the basketball game keeps scene 1, while the unlocked jumper marks itself
        // played and loads scene 2.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        play.Do("click PlayJumper\nwait 1");
        Assert.Equal(1, SavedData.GetInt("Jumper_isPlayed"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
    [Fact]
    public void WonTrophiesItemsAndANewPaintingShowAndTheCameraScrollsToThem()
    {
        // A trophy level of 2 shows Trophy1 only, with the shelf, and the scroll flag makes the
        // camera start left and near that trophy, then clears the flag.
        using (var play = Room("trophieLevel=2", "scrollToTrophy=1", "ItemUnlocked0=1"))
        {
            string shown = play.Show();
            Assert.Contains("Trophies/Trophy1", shown);
            Assert.DoesNotContain("Trophies/Trophy2", shown);
            Assert.Contains("Trophies/Shelf", shown);
            Assert.Contains("ItemsDisplay/Item0", shown);
            Assert.DoesNotContain("ItemsDisplay/Item1", shown);
            Assert.True(Camera.main.transform.position.x < -1);
            // The trophy must lie within 8.4 units of the camera's centre.
            Assert.True(Mathf.Abs(World0.trophies.trophies[1].transform.position.x - Camera.main.transform.position.x) < 8.9f - 0.5f);
            Assert.Equal(0, SavedData.GetInt("scrollToTrophy"));
        }
        using (var play = Menu())
        {
            Directory.CreateDirectory(play.DataDir);
            // A blank 40 × 30 PNG named for painting 3 is written to the data folder before
            // entering the room.
            File.WriteAllBytes(Path.Combine(play.DataDir, "Picture3.png"), new Texture2D(40, 30).EncodeToPNG());
            World.newPainting = 3;
            play.Do("click Play\nwait 1.5");
            Assert.True(World0.paintings[3] != null && World0.paintings[0] == null);
            Assert.True(Camera.main.transform.position.x > 1);
            // Only painting slot 3 is filled, the camera starts on the right side, and the
            // new-painting static is reset to −1 after use.
            Assert.Equal(-1, World.newPainting);
        }
    }

    [Fact]
    public void SettingsToggleSoundShowThePolicyAndPayTheNextDayRewardOnce()
    {
        using var play = Menu();
        // Sound toggles are stored in PlayerPrefs, not in the saved data, and a muted group is set
        // to −80 on the mixer.
        play.Do("click Music\nclick SFX");
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.True(World0.mixer.GetFloat("SFXVolume", out float sfx) && sfx == -80f);
        play.Do("click SFX");
        Assert.Equal(1, PlayerPrefs.GetInt("SFX", 0));
        // Restarting the scene shows the music stays muted because the setting is read back from
        // PlayerPrefs.
        play.Runner.Start(1);
        Assert.True(World0.mixer.GetFloat("MusicVolume", out float music) && music == -80f);

        // The account value picks which policy content is shown; it is set back to 0 after the
        // click because statics survive into later tests.
        AppConfig.account = 1;
        play.Do("click Privacy\nwait 0.1");
        AppConfig.account = 0;
        string shown = play.Show();
        Assert.Contains("PrivacyPolicy/ContentTelnoDex", shown);
        Assert.DoesNotContain("ContentCalneNor", shown);
        play.Do("click PrivacyClose\nwait 1");
        Assert.DoesNotContain("PrivacyPolicy", play.Show());

        PlayerPrefs.SetInt("firstLoad", 1);
        // Storing yesterday's day of the year makes the next-day reward available; claiming it
        // pays 1000 coins once, records that it was taken and removes its panel.
        PlayerPrefs.SetInt("firestday", System.DateTime.Now.AddDays(-1).DayOfYear);
        play.Do("click Play\nwait 1.5\nclick Ciri\nclick CiriClaim\nwait 1.5");
        Assert.Equal(1000, SavedData.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("HaveGetCiri"));
        Assert.DoesNotContain("Ciri", play.Show());
    }

    [Fact]
    public void UnlockAllIsNeverBoughtOrRestoredAndTheFadeClears()
    {
        using var play = Room();
        // Neither the buy nor the restore button may unlock anything; the fade must end fully
        // transparent and stop catching touches, and the unlock key stays unset (the −1 default).
        play.Do("click ShopButton\nclick UnlockAll\nclick RestorePurchase\nwait 0.1");
        Assert.Equal(0f, World0.IapFade.color.a);
        Assert.False(World0.IapFade.raycastTarget);
        Assert.False(World0.unlockAll);
        Assert.Equal(-1, SavedData.GetInt(Purchaser.PRODUCT_UNLOCK_ALL, -1));
    }

    [Fact]
    public void SortedDisplayHidesEverySortedItem()
    {
        // Builds the display by hand in scene 0 instead of using scene 1.
        using var play = new Play(0);
        var root = new GameObject("Display");
        // The root is inactive while the fields are set, so the component's enable-time code runs
        // only when the root is activated, with the lists already filled.
        root.SetActive(false);
        var display = root.AddComponent<ItemsDisplay>();
        display.sort = true;
        display.gameObjects = new[] { new GameObject("A"), new GameObject("B") };
        // The sorted list holds the two objects in swapped order plus C, which is not in
        // gameObjects, and every one of them must end hidden.
        display.sortedObjects = new[] { display.gameObjects[1], display.gameObjects[0], new GameObject("C") };
        root.SetActive(true);
        Assert.All(display.sortedObjects, go => Assert.False(go.activeSelf));
    }
}
