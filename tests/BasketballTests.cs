/*
 * Plays scene 4 with typed touch, move, release and wait commands, then checks the controller's
 * state, saved data and the lines Show prints. Shoot converts world points near the cannon's pivot
 * into rounded screen pixels, so a drag away from the pivot sets the aim. ShootIn solves for the
 * launch slope that lands in the active basket, and Miss aims backwards and to the left. Every
 * test first waits three seconds so the animals can walk in before any shot.
 */
using System.Globalization;
using System.Linq;
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scene 4, Basketball, played through its builder with typed touches and clicks.
public class BasketballTests
{
    static Play Start(params (string key, string value)[] saved)
    {
        // Saved keys are written into fresh saved data before scene 4 loads, and Play.Start then
        // runs the first tenth of a second.
        return Play.Start(4, saved);
    }

    /// <summary>
    /// Read on each use, so it always gives the controller of the scene loaded now, including after
    /// a reload.
    /// </summary>
    static BasketballGameController Game => BasketballGameController.instance;

    static string Screen(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        // Coordinates are rounded to whole pixels with the invariant culture, so the command never
        // holds a decimal comma: (512.4, 300.6) gives "512 301".
        return p.x.ToString("0", CultureInfo.InvariantCulture) + " " + p.y.ToString("0", CultureInfo.InvariantCulture);
    }

    // Touch the cannon, drag toward the aim point (relative to the barrel's pivot), release, and
    // wait for the flight.
    static string Shoot(Vector2 aim)
    {
        Vector3 pivot = Game.cannon.pivotRotTransform.position;
        // The aim is a world offset added to the pivot. The wait of 0.3 seconds before release and
        // the 3 seconds after it let the drag register and the ball land.
        return "touch " + Screen(pivot) + "\nmove " + Screen(pivot + (Vector3)aim) + "\nwait 0.3\nrelease\nwait 3";
    }

    // The high arc from the barrel into the active basket.
    static string ShootIn()
    {
        Vector3 from = Game.cannon.pivotRotTransform.position;
        Vector3 to = Game.activeBasket.transform.position;
        // The code treats shootForce as the launch speed. g is the downward gravity taken as a
        // positive number.
        float v = Game.cannon.shootForce, g = -Physics.gravity.y;
        float dx = to.x - from.x, dy = to.y - from.y;
        // This is the launch angle for speed v reaching (dx, dy): tan = (v² + √(v⁴ − g(g·dx² +
        // 2·dy·v²))) / (g·dx). The plus root picks the high arc. For v=10, g=10, dx=5, dy=0:
        // √(10000 − 2500) ≈ 86.6, so tan ≈ (100 + 86.6) / 50 ≈ 3.73. It gives NaN when the target
        // is out of reach, and it divides by zero when dx is 0.
        float tan = (v * v + Mathf.Sqrt(v * v * v * v - g * (g * dx * dx + 2 * dy * v * v))) / (g * dx);
        // An aim of (1, tan) points right with slope tan. The extra second lets the next basket
        // settle before another shot.
        return Shoot(new Vector2(1, tan)) + "\nwait 1";
    }

    /// <summary>
    /// Aims up and to the left, away from the basket at x = 6 seen in the first test, so the ball
    /// misses.
    /// </summary>
    static string Miss => Shoot(new Vector2(-1, 0.8f)) + "\nwait 1";

    [Fact]
    public void TheAnimalsWalkInAndTheFirstBasketShows()
    {
        using var play = Start();
        play.Do("wait 3");
        string shown = play.Show();
        Assert.Contains("Hoops/BasketFrame/BasketLarge (6, 2, 0) sprite BasketLarge", shown);
        Assert.Contains("Hoops/BasketFrame/BasketLarge/Reward (6, 2.9, 0) sprite reward_coin", shown);
        Assert.DoesNotContain("BasketMedium", shown);
        Assert.Contains("Canvas/Progress/Steps/Step(Clone) (960, 1000, 0) image step", shown);
        // The skins of all three animals are checked in queue order.
        Assert.Equal(new[] { "hamster", "cat", "cat" }, Game.animals.Select(a => a.skeleton.Skeleton.Skin.Name));
        Assert.Equal(ToyState.Equipped, Game.cannon.state);
        Assert.Equal(Game.cannon.toySnapPosition.position, Game.gamePlayAnimals[0].transform.position);
        Assert.Equal(Game.waitingSpots[1].position, Game.gamePlayAnimals[1].transform.position);
        Assert.Equal(Game.waitingSpots[2].position, Game.gamePlayAnimals[2].transform.position);
        Assert.Equal(BasketballGameState.Gameplay, Game.state);
    }

    [Fact]
    public void ABasketPaysTheLevelsCoinsAndAMissSendsTheAnimalAway()
    {
        using var play = Start(("Coins", "7"));
        play.Do("wait 3");
        var first = Game.gamePlayAnimals[0];
        play.Do(ShootIn());
        // With 7 saved coins, one basket at the first level brings the total to 12, so that level
        // pays 5.
        Assert.Equal(12, SavedData.GetInt("Coins"));
        Assert.Contains("text \"12\"", play.Show());
        Assert.Equal(1, Game.currentLevel);
        Assert.Equal(new Vector3(0, -1, 0), Game.basketFrame.transform.localPosition);
        Assert.Contains("Hoops/BasketFrame/BasketMedium", play.Show());
        Assert.DoesNotContain("BasketLarge", play.Show());
        // The animal that scored moves to the back of the queue instead of leaving.
        Assert.Equal(first, Game.gamePlayAnimals.Last());
        Assert.Equal(ToyState.Equipped, Game.cannon.state);

        var shot = Game.gamePlayAnimals[0];
        play.Do(Miss);
        Assert.Equal(BasketballAnimalState.Removed, shot.state);
        Assert.DoesNotContain(shot, Game.gamePlayAnimals);
        Assert.Equal(2, Game.gamePlayAnimals.Count);
        Assert.Equal(1, Game.currentLevel);
        Assert.Equal(ToyState.Equipped, Game.cannon.state);
        Assert.Equal(12, SavedData.GetInt("Coins"));
    }

    [Fact]
    public void ATrophyLevelSavesTheTrophyAndShowsTheWin()
    {
        using var play = Start();
        play.Do("wait 3");
        play.Do(ShootIn());
        // Two baskets finish the level that carries a trophy, so the trophy flags are saved and
        // the highscore becomes 2.
        play.Do(ShootIn());
        Assert.Equal(1, SavedData.GetInt("trophie2owned"));
        Assert.Equal(1, SavedData.GetInt("scrollToTrophy"));
        Assert.Equal(1, SavedData.GetInt("trophieLevel"));
        Assert.Equal(2, SavedData.GetInt("BasketballHighscore"));
        Assert.Equal(BasketballGameState.Win, Game.state);
        Assert.Matches("Canvas/WinPopUp/Score .* text \"2\"", play.Show());
        // Going Home and pressing Play again brings back the room. It scrolls left to the trophy
        // shelf and clears the scrollToTrophy flag.
        play.Do("click Home\nwait 4\nclick Play\nwait 3");
        Assert.Contains("Trophies/Trophy0", play.Show());
        Assert.Equal(0, SavedData.GetInt("scrollToTrophy"));
        Assert.True(Camera.main.transform.position.x < -5);
    }

    [Fact]
    public void OutOfAnimalsAVideoBringsThemBackOrTheLosePopupShows()
    {
        using var play = Start();
        play.Do("wait 3");
        play.Do(ShootIn());
        // After one basket, three misses use up the three animals, which brings up the video
        // offer.
        play.Do(Miss + "\n" + Miss + "\n" + Miss);
        Assert.Contains("Canvas/WatchAdPopUp", play.Show());
        play.Do("click Watch\nwait 4");
        Assert.DoesNotContain("WatchAdPopUp", play.Show());
        Assert.Equal(3, Game.gamePlayAnimals.Count);
        Assert.Equal(1, Game.currentLevel);
        Assert.Equal(BasketballGameState.Gameplay, Game.state);
        Assert.Equal(ToyState.Equipped, Game.cannon.state);

        // After the video restores the animals, three more misses bring the offer back, and
        // NoThanks turns it into the loss.
        play.Do(Miss + "\n" + Miss + "\n" + Miss + "\nclick NoThanks\nwait 0.5");
        Assert.Equal(BasketballGameState.Lose, Game.state);
        Assert.Contains("Canvas/LosePopUp", play.Show());
    }

    [Fact]
    public void RetryStartsAtLevelOneAndHomeLoadsTheRoomAfterTheForcedAd()
    {
        using var play = Start();
        play.Do("wait 3");
        play.Do(ShootIn());
        // Retry is clicked straight after NoThanks, and the game goes back to level 0 with a full
        // queue.
        play.Do(Miss + "\n" + Miss + "\n" + Miss + "\nclick NoThanks\nclick Retry\nwait 4");
        Assert.Equal(0, Game.currentLevel);
        Assert.Equal(3, Game.gamePlayAnimals.Count);
        Assert.Equal(BasketballGameState.Gameplay, Game.state);
        play.Do(Miss + "\n" + Miss + "\n" + Miss + "\nclick NoThanks\nclick Home");
        // Frames run until the controller is destroyed along with scene 4, and the test requires
        // that an ad was displayed before that.
        Assert.True(play.LeavesAfterAnAd(Game));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TwoGrownAnimalsOneAHamsterStillGiveThreeSkins()
    {
        // Two grown animals are set, one of them a hamster, and the skin list still holds three
        // entries including the panda.
        using var play = Start(("hamster", "3"), ("panda", "3"));
        play.Do("wait 2");
        Assert.Equal(3, Game.skinNames.Count);
        Assert.Contains(AnimalTypes.panda, Game.skinNames);
    }
}
