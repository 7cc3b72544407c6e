/*
 * Starts the intro scene, checks that the progress bar shows after a tenth of a second, and checks
 * that the room scene (1) has loaded about three seconds later.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class IntroTests
{
    [Fact]
    public void TheBarFillsAndTheRoomLoads()
    {
        using var play = new Play(0);
        play.Do("wait 0.1");
        Assert.Contains("ProgressBarHolder/ProgressBar", play.Show());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        play.Do("wait 3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
