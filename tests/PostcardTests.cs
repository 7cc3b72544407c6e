/*
 * Plays scene 5 from fresh saved data holding a coin count and any grown pets, where screen pixels
 * equal world units. Tests click hats, tap and drag stickers from the strip onto the hat, and
 * unlock stickers or earn coins through videos. They check the controller, saved keys and Show
 * output. Sending a hat is checked through the saved PNG, the forced ad and the room showing the
 * hat on the pet.
 */
using System.Linq;
using System.IO;
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scene 5, Postcard, played through its builder with typed taps and clicks. Screen pixels are world
// units; the hat spans 810..1110 x 500..700, sticker i sits at (200 + 150 i, 100).
public class PostcardTests
{
    // Fresh saved data with the given coins and grown pets, then scene 5.
    static Play Start(int coins, params string[] grown)
    {
        SavedData.Clear();
        SavedData.SetInt("Coins", coins);
        foreach (var pet in grown)
        {
            // Each pet is saved as an adult with a count of 1, a position in the room, and the
            // flags the room reads for a first appearance and the tutorial.
            SavedData.SetInt(pet, (int)AnimalLifeTypes.Adult);
            SavedData.SetInt(pet + "Number", 1);
            SavedData.SetInt("animalId 1_first_time_appear", 1);
            SavedData.SetString(pet + "x", "0");
            SavedData.SetString(pet + "z", "2.5");
            SavedData.SetInt("tutorialMode", 1);
        }
        // These statics survive earlier tests, so they are set before the scene loads.
        World.inGame = true; // the room was being played, so it comes back to the game
        World.recipientAnimal = -1;
        CytarenSdk.Declines = false;
        AdServices.state = AdServices.AdStates.Idle;
        return new Play(5).Do("wait 0.2");
    }

    static PostcardController Game => PostcardController.instance;

    [Fact]
    public void AHatCostsItsPriceOnlyWhenTheCoinsSuffice()
    {
        using var play = Start(150);
        // 150 coins are not enough for Hat3: the coins stay unchanged, the hat choice stays open,
        // and the coin bar's colour lerp starts.
        play.Do("click Hat3\nwait 0.1");
        Assert.Equal(150, Game.coinsBar.value);
        Assert.True(Game.hatSelectObj.activeSelf);
        Assert.Equal(LerpState.Lerp, Game.coinsBar.lerpColor.lerpState);
        play.Do("click Hat2\nwait 0.1");
        // Hat2 takes 100 of the 150 coins, and the choice closes on the displayed hat.
        Assert.Equal(50, SavedData.GetInt("Coins"));
        Assert.Contains("DisplayHat (960, 600, 0) sprite Hat2", play.Show());
        Assert.False(Game.hatSelectObj.activeSelf);
        play.Do("click BackButton\nwait 0.1");
        Assert.Equal("50", Game.coinsBar.text.text);
    }

    [Fact]
    public void StickersMakeStampsThatStayOnlyOnTheHat()
    {
        using var play = Start(0);
        // Sticker 0 at x 200 is tapped, and its stamp appears at the screen centre at depth −0.01.
        play.Do("click Hat1\nwait 0.1\ntap 200 100\nwait 0.1");
        Assert.Contains("StickersHolder/Stamp(Clone) (960, 540, -0.01) sprite sticker0", play.Show());
        // Sticker 1 at x 350 is dragged up and dropped at (1000, 650), inside the hat's bounds of
        // 810..1110 × 500..700. The second stamp sits nearer, at −0.02.
        play.Do("touch 350 100\nmove 350 160\nmove 600 400\nmove 1000 650\nrelease\nwait 0.1");
        Assert.Contains("StickersHolder/Stamp(Clone) (1000, 650, -0.02) sprite sticker1", play.Show());
        // A drop at (400, 800) is outside the hat, so no stamp is made. Removing the strip's own
        // sticker2 image before the check leaves only stamps to match.
        play.Do("touch 500 100\nmove 500 160\nmove 400 800\nrelease\nwait 0.1");
        Assert.DoesNotContain("sticker2", play.Show().Replace("Image (500, 100, 0) image sticker2", ""));
        Assert.Equal(2, Game.activeStickers.Count);
        // Dragging a placed stamp moves it, and it keeps its depth.
        play.Do("touch 1000 650\nmove 1050 600\nrelease\nwait 0.1");
        Assert.Contains("StickersHolder/Stamp(Clone) (1050, 600, -0.02) sprite sticker1", play.Show());
    }

    [Fact]
    public void VideosUnlockStickersAndPayCoinsAndTheStripStaysScrolled()
    {
        using var play = Start(0);
        // Sticker 5 sits at 200 + 150·5 = 950. While it is locked, a tap plays a video that
        // unlocks only sticker 5 and places nothing.
        play.Do("click Hat1\nwait 0.1\ntap 950 100\nwait 1");
        Assert.False(Game.stickerLocks[5]);
        Assert.Equal(0, SavedData.GetInt("StickerLocks5", 1));
        Assert.True(Game.stickerLocks[6]);
        Assert.DoesNotContain("StickersHolder/Stamp", play.Show());
        play.Do("tap 950 100\nwait 0.1");
        Assert.Contains("StickersHolder/Stamp(Clone) (960, 540, -0.01) sprite sticker5", play.Show());
        // A 300-pixel drag to the left on the strip must leave it scrolled at least that far once
        // released.
        play.Do("touch 650 100\nmove 550 100\nmove 450 100\nmove 350 100\nrelease\nwait 0.5");
        Assert.True(Game.rectScroll.anchoredPosition.x <= -300);
        // A video watched from the coins popup pays 50 coins and closes the popup.
        play.Do("click BackButton\nclick AddCoins\nclick Watch\nwait 1");
        Assert.Equal(50, SavedData.GetInt("Coins"));
        Assert.Equal("50", Game.coinsBar.text.text);
        Assert.False(Game.watchAdGetCoinsPopup.gameObject.activeSelf);
    }

    [Fact]
    public void TheHatSentToAPetIsSavedAndTheRoomLoads()
    {
        using var play = Start(0, "cat");
        // After a sticker is placed, Send and Pet1 are clicked, and the send-to panel stays open
        // until Pet2 is picked.
        play.Do("click Hat1\nwait 0.1\ntap 200 100\nclick Send\nwait 0.1\nclick Pet1\nwait 0.1");
        Assert.True(Game.goSendTo.activeSelf);
        play.Do("click Pet2\nwait 0.1");
        Assert.Equal(2, World.recipientAnimal);
        var hat = new Texture2D(2, 2);
        Assert.True(hat.LoadImage(File.ReadAllBytes(Path.Combine(play.DataDir, "Hatcat.png"))));
        // The saved hat is 128×96, opaque white at its centre and transparent near the corner.
        Assert.Equal(new Vector2(128, 96), new Vector2(hat.width, hat.height));
        Assert.Equal(new Color(1f, 1f, 1f, 1f), hat.GetPixel(64, 48));
        Assert.Equal(0f, hat.GetPixel(2, 2).a);
        bool adShown = false;
        // Up to 40 steps of 0.1 seconds run while scene 5 is active, noting whether an ad was
        // displayed before the room loads.
        for (int i = 0; i < 40 && SceneManager.GetActiveScene().buildIndex == 5; i++)
        {
            play.Do("wait 0.1");
            adShown |= AdServices.state == AdServices.AdStates.AdDisplaying;
        }
        Assert.True(adShown);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        play.Do("wait 0.5\nclick Play\nwait 2");
        var cat = World.instance.animals.Single(a => a.animalData.type == AnimalTypes.cat);
        Assert.True(cat.hat.activeInHierarchy);
        Assert.Matches(@"Animal\(Clone\)/Hat \(.*\) texture 128x96", play.Show());
    }

    [Fact]
    public void HomeGoesBackToTheRoomWithoutAHat()
    {
        using var play = Start(0, "cat");
        play.Do("click Hat1\nwait 0.1\nclick Home\nwait 3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The data folder may never be created, so its absence also counts as having no hat file.
        Assert.False(Directory.Exists(play.DataDir) && Directory.GetFiles(play.DataDir, "Hat*.png").Length > 0);
    }
}
