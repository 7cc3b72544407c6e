/*
 * Plays scene 2 from a fixed random seed, reading the controller's grid to choose taps instead of
 * relying on a known layout. Next finds the platform one row up on a side, PathSide picks the side
 * on the correct path, and JumpOnto follows the path until a side offers the kind of landing a
 * test needs. Jump taps a screen half and waits out the jump, so the grid is read again after
 * every move.
 */
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scene 2, Jumper V2, played through its builder with typed taps and clicks.
public class JumperTests
{
    // Scene 2 on fresh saved data with the given keys, from a fixed random seed.
    static Play Start(params (string key, string value)[] saved)
    {
        // The seed is set before the scene loads so the same platforms come up on every run.
        Random.InitState(2);
        return Play.Start(2, saved);
    }

    static JumperControllerV2 Game => JumperControllerV2.instance;

    // The platform the animal would land on by jumping to the side dx (-1 or 1), or null.
    static JumperPlatformV2 Next(int dx)
    {
        int x = Game.animalX + dx;
        // Outside the grid there is no landing, which is reported the same way as an empty cell.
        if (x < 0 || x >= Game.gridWidth)
        {
            return null;
        }
        // Rows wrap around. The second modulo keeps the result non-negative: with gridHeight 10
        // and animalY 9, ((10 % 10) + 10) % 10 = 0.
        int y = ((Game.animalY + 1) % Game.gridHeight + Game.gridHeight) % Game.gridHeight;
        Transform platform = Game.gridPlatforms[y][x];
        return platform == null ? null : platform.GetComponent<JumperPlatformV2>();
    }

    // A tap on the left or right half of the screen, then the jump's time.
    static string Jump(int dx)
    {
        // Taps at x 480 or 1440 land on the left or right half of the screen, and 0.6 seconds
        // covers one jump.
        return (dx < 0 ? "tap 480 540" : "tap 1440 540") + "\nwait 0.6";
    }

    static int PathSide()
    {
        var right = Next(1);
        // The left side is chosen whenever the right is missing or off the path.
        return right != null && right.isCorrectPath ? 1 : -1;
    }

    // Follows the path until a side's landing (null where there is no platform) is of the kind
    // asked, then jumps there; false when none came in reach.
    static bool JumpOnto(Play play, System.Func<JumperPlatformV2, bool> kind)
    {
        // Up to nine steps are tried, checking the left side and then the right before each step
        // along the path.
        for (int i = 0; i < 9; i++)
        {
            foreach (int dx in new[] { -1, 1 })
            {
                int x = Game.animalX + dx;
                // The bounds check is made here because Next returns null both off the grid and on
                // an empty cell, and a null-accepting kind must only match an empty cell inside
                // the grid.
                if (x >= 0 && x < Game.gridWidth && kind(Next(dx)))
                {
                    play.Do(Jump(dx));
                    return true;
                }
            }
            play.Do(Jump(PathSide()));
        }
        return false;
    }

    [Fact]
    public void TapsOnTheButtonsAndTheSidesJumpAndScore()
    {
        using var play = Start();
        Assert.Contains("Canvas/Score (960, 1000, 0) text \"0\"", play.Show());
        Assert.Contains("Canvas/TapToStart", play.Show());
        int side = PathSide();
        // These are the corner buttons. Starting from column 3, one jump puts the animal in column
        // 2 or 4 at height 6 and scores 1.
        play.Do(side < 0 ? "tap 150 150\nwait 0.6" : "tap 1770 150\nwait 0.6");
        Assert.Equal(3 + side, Game.animalX);
        Assert.Equal(6f, Game.animal.position.y, 1);
        Assert.Contains("Canvas/Score (960, 1000, 0) text \"1\"", play.Show());
        Assert.DoesNotContain("TapToStart", play.Show());
        side = PathSide();
        play.Do(Jump(side));
        // A second jump moves to row 2 and scores 2.
        Assert.Equal(2, Game.animalY);
        Assert.Contains("text \"2\"", play.Show());
        Assert.Equal(JumperState.GAMEPLAY, Game.jumperState);
    }

    [Fact]
    public void ACoinOnTheLandingFliesIntoTheBarAndIsSaved()
    {
        using var play = Start();
        // The test jumps along the path, up to 40 times, until a coin is saved. It checks for the
        // coin effect and waits 0.6 seconds for it to reach the bar.
        for (int i = 0; i < 40 && SavedData.GetInt("Coins") == 0; i++)
        {
            int side = PathSide();
            bool coin = Next(side).coin != null;
            play.Do(Jump(side));
            if (coin)
            {
                Assert.Contains("CoinFX", play.Show());
                play.Do("wait 0.6");
            }
        }
        Assert.Equal(1, SavedData.GetInt("Coins"));
        Assert.Contains("Canvas/CoinsBar/Coins (1700, 1000, 0) text \"1\"", play.Show());
    }

    [Fact]
    public void TheLevelsGiftIsSavedAndTheWinPopupShows()
    {
        // With an empty gift list and ToyGiftIndex 4, ten jumps finish the level. That saves one
        // gift of type 1 with index 4 and advances the index to 5.
        using var play = Start(("GiftList", "{\"list\":[]}"), ("ToyGiftIndex", "4"));
        for (int i = 0; i < 10; i++)
        {
            play.Do(Jump(PathSide()));
        }
        play.Do("wait 1.5");
        var gifts = JsonUtility.FromJson<GiftList>(SavedData.GetJSON("GiftList")).list;
        Assert.Single(gifts);
        Assert.Equal(1, gifts[0].type);
        Assert.Equal(4, gifts[0].giftIndex);
        Assert.Equal(5, SavedData.GetInt("ToyGiftIndex"));
        Assert.Equal(1, SavedData.GetInt("MinigameLevel"));
        Assert.Equal(10, SavedData.GetInt("JumperHighscoreV2"));
        Assert.Matches("Canvas/WinPopUp/Score .* text \"10\"", play.Show());
    }

    [Fact]
    public void AMissOffersAVideoThatContinuesOrTheLosePopup()
    {
        using var play = Start();
        // Jumping onto an empty cell makes the animal fall, and 1.2 seconds later the video offer
        // shows.
        Assert.True(JumpOnto(play, p => p == null));
        play.Do("wait 1.2");
        Assert.Equal(JumperState.FAILED, Game.jumperState);
        Assert.Contains("Canvas/WatchAdPopUp", play.Show());
        play.Do("click Watch\nwait 1.5");
        Assert.Equal(JumperState.GAMEPLAY, Game.jumperState);
        Assert.DoesNotContain("WatchAdPopUp", play.Show());
        Assert.NotNull(Game.currentPlatform);
        // Continuing puts the animal back on the platform it stood on.
        Assert.Equal(Game.currentPlatform.transform.position, Game.animal.position);

        Assert.True(JumpOnto(play, p => p == null));
        play.Do("wait 1.2\nclick NoThanks\nwait 0.5");
        Assert.Equal(JumperState.GAMEOVER, Game.jumperState);
        Assert.Contains("Canvas/LosePopUp", play.Show());
        Assert.DoesNotContain("WatchAdPopUp", play.Show());
    }

    [Fact]
    public void AFakePlatformOrStayingOnACollapsingOneFails()
    {
        // Each case uses a fresh play with the same seed and the same saved JumperPlatforms value.
        using (var play = Start(("JumperPlatforms", "3")))
        {
            Assert.True(JumpOnto(play, p => p != null && p.isFake));
            play.Do("wait 1.2");
            Assert.Equal(JumperState.FAILED, Game.jumperState);
            Assert.Contains("WatchAdPopUp", play.Show());
        }
        using (var play = Start(("JumperPlatforms", "3")))
        {
            // The collapsing platform still holds at 0.5 seconds, and the animal has failed by 4
            // seconds.
            Assert.True(JumpOnto(play, p => p != null && p.isCollapsing));
            play.Do("wait 0.5");
            Assert.Equal(JumperState.GAMEPLAY, Game.jumperState);
            play.Do("wait 3.5");
            Assert.Equal(JumperState.FAILED, Game.jumperState);
        }
    }

    [Fact]
    public void RetryAndBackLeaveAfterTheForcedAd()
    {
        using var play = Start(("GiftList", "{\"list\":[]}"));
        Assert.True(JumpOnto(play, p => p == null));
        // Retry after the loss reloads scene 2 only after the forced ad, starting again at row 0
        // with a score of 0.
        play.Do("wait 1.2\nclick NoThanks\nclick Retry");
        Assert.True(play.LeavesAfterAnAd(Game));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, Game.animalY);
        Assert.Contains("Canvas/Score (960, 1000, 0) text \"0\"", play.Show());

        for (int i = 0; i < 10; i++)
        {
            play.Do(Jump(PathSide()));
        }
        // Ten jumps win the level, and Home leaves after an ad. The room then shows the gift box
        // for the gift that was saved.
        play.Do("wait 1.5\nclick Home");
        Assert.True(play.LeavesAfterAnAd(Game));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        play.Do("wait 1\nclick Play\nwait 3");
        Assert.Contains("Game/GiftBox(Clone)", play.Show());
    }
}
