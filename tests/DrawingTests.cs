/*
 * Plays scene 3 from fresh saved data and reset statics, picks palette colours and tools with taps
 * and clicks, then reads pixels back. Pixel copies a part's render texture into a CPU texture.
 * Other tests decode the PNG saved on Done, or the texture the room puts on the painting
 * afterwards. Screen points map to part and picture pixels as the class comment gives.
 */
using System.IO;
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scene 3, Drawing, played through its builder with typed taps and clicks. The picture's left part
// spans screen 744..960, its right part 960..1176 (y 378..702); colour i of the palette is at
// (420 + 120 i, 80): 0 red, 2 blue. A part's texture and the saved picture hold 100 pixels to a
// world unit: screen (800..900, 540) is the left part's (52..144, 150), the picture's (52..144, 150).
public class DrawingTests
{
    static readonly Color Red = new Color(1f, 0f, 0f, 1f);
    static readonly Color Blue = new Color(0f, 0f, 1f, 1f);
    static readonly Color White = new Color(1f, 1f, 1f, 1f);

    static Play Start()
    {
        // Statics survive earlier tests, so they are reset before the Play constructor loads the
        // scene that reads them.
        SavedData.Clear();
        World.inGame = true; // the room was being played, so it comes back to the game
        World.newPainting = -1;
        // With Declines false, video ads complete, and an Idle ad state keeps any earlier ad from
        // carrying over.
        CytarenSdk.Declines = false;
        AdServices.state = AdServices.AdStates.Idle;
        // The 0.2 seconds let the selection screen come up before any click.
        return new Play(3).Do("wait 0.2");
    }

    // A pixel of a part of the open picture, read back from its render texture.
    static Color Pixel(string part, int x, int y)
    {
        var c = ColoringController.instance;
        var rt = c.pictures[c.pictureIndex].transform.Find("Parts/" + part).GetComponent<ColoringPart>().rt;
        var texture = new Texture2D(rt.width, rt.height);
        // ReadPixels copies from whatever RenderTexture is active. Setting it back to null
        // afterwards stops later rendering from reading this part's target.
        RenderTexture.active = rt;
        texture.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
        RenderTexture.active = null;
        return texture.GetPixel(x, y);
    }

    static GameObject Lock(int picture)
    {
        // The third child of a picture button is the object the tests treat as its lock overlay.
        return ColoringController.instance.pictureButtons[picture].transform.GetChild(2).gameObject;
    }

    [Fact]
    public void PicturesFromTheThirdOnOpenAfterAVideoAndStayUnlocked()
    {
        using var play = Start();
        Assert.DoesNotContain("Picture1/Lock", play.Show());
        Assert.Contains("Canvas/Selection/Picture2/Lock", play.Show());
        // A declined video leaves the picture closed, so the lock stays.
        CytarenSdk.Declines = true;
        play.Do("click Picture2\nwait 1");
        Assert.False(ColoringController.instance.uiGame.activeSelf);
        CytarenSdk.Declines = false;
        // After a completed video the game screen is still hidden at 0.4 seconds and shown by 0.6.
        play.Do("click Picture2\nwait 0.4");
        Assert.False(ColoringController.instance.uiGame.activeSelf);
        play.Do("wait 0.2");
        Assert.True(ColoringController.instance.uiGame.activeSelf);
        Assert.Equal(2, ColoringController.instance.pictureIndex);
        // The default of 1 stands for locked, so reading 0 proves the unlock was written.
        Assert.Equal(0, SavedData.GetInt("PictureLocks2", 1));
        Assert.False(Lock(2).activeSelf);
        Assert.True(Lock(3).activeSelf);
    }

    [Fact]
    public void TheBucketTheBrushTheEraserAndClearColourTheParts()
    {
        using var play = Start();
        // The bucket is used before any colour is picked, so the right part is filled with palette
        // entry 7.
        play.Do("click Picture0\nwait 0.1\nclick Bucket\ntap 1100 540\nwait 0.1");
        Assert.Equal(GameHost.Drawing.Colors[7], Pixel("Right", 100, 150));
        // Position 420 + 120·2 = 660 selects blue, and the bucket refills only the right part.
        play.Do("tap 660 80\ntap 1100 540\nwait 0.1");
        Assert.Equal(Blue, Pixel("Right", 100, 150));
        Assert.Equal(White, Pixel("Left", 100, 150));
        // The stroke runs along screen y 540 from 800 to 900, which is left-part pixels 52..144 on
        // row 150. So (100, 150) turns red while row 250 stays white.
        play.Do("tap 420 80\nclick Brush\ntouch 800 540\nmove 850 540\nmove 900 540\nrelease\nwait 0.2");
        Assert.Equal(Red, Pixel("Left", 100, 150));
        Assert.Equal(White, Pixel("Left", 100, 250));
        play.Do("click Eraser\ntouch 800 540\nmove 850 540\nmove 900 540\nrelease\nwait 0.2");
        Assert.Equal(White, Pixel("Left", 100, 150));
        play.Do("click Clear\nwait 0.1");
        Assert.Equal(White, Pixel("Right", 100, 150));
    }

    [Fact]
    public void DoneSavesThePictureShowsTheForcedAdAndLoadsTheRoom()
    {
        using var play = Start();
        play.Do("click Picture1\nwait 0.1\ntap 660 80\nclick Bucket\ntap 1100 540");
        play.Do("tap 420 80\nclick Brush\ntouch 800 540\nmove 850 540\nmove 900 540\nrelease\nclick Done\nwait 0.1");
        var picture = new Texture2D(2, 2);
        Assert.True(picture.LoadImage(File.ReadAllBytes(Path.Combine(play.DataDir, "Picture1.png"))));
        // The saved picture joins both parts into 400×300 pixels, with the left part in x 0..199
        // and the right in 200..399. That puts the bucket's blue at (300, 150).
        Assert.Equal(new Vector2(400, 300), new Vector2(picture.width, picture.height));
        Assert.Equal(Red, picture.GetPixel(100, 150));
        Assert.Equal(White, picture.GetPixel(100, 250));
        Assert.Equal(Blue, picture.GetPixel(300, 150));
        Assert.Equal(1, World.newPainting);
        bool adShown = false;
        // Up to 40 steps of 0.1 seconds run while scene 3 is active, noting whether an ad was
        // displayed at any point before the room loads.
        for (int i = 0; i < 40 && SceneManager.GetActiveScene().buildIndex == 3; i++)
        {
            play.Do("wait 0.1");
            adShown |= AdServices.state == AdServices.AdStates.AdDisplaying;
        }
        Assert.True(adShown);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        play.Do("wait 0.1");
        var painting = World.instance.paintings[1];
        var shown = (Texture2D)painting.rend.material.mainTexture;
        Assert.Equal(Red, shown.GetPixel(100, 150));
        Assert.Equal(Blue, shown.GetPixel(300, 150));
        // The room's camera centres on the new painting to one decimal place, and afterwards the
        // room resets newPainting to -1.
        Assert.Equal(painting.transform.position.x, World.instance.gameCamera.transform.position.x, 1);
        Assert.Contains("Paintings/Painting1/Picture (-2, 4.5, 4.5) texture 400x300", play.Show());
        Assert.Equal(-1, World.newPainting);
    }

    [Fact]
    public void HomeLeavesWithoutAPicture()
    {
        using var play = Start();
        play.Do("click Home\nwait 3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(File.Exists(Path.Combine(play.DataDir, "Picture0.png")));
    }
}
