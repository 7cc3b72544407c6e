using System.Globalization;
using System.Linq;
using CalneNor;
using UnityEngine;
using Xunit;

// The room's toys, each from typed drags and taps: an adult cat starts at x -3 and the toys under
// test stand where the save puts them (z 1), as World.LoadData places bought toys.
public class ToyTests
{
    private static Play Room(params (ToyType toy, float x)[] toys)
    {
        var play = new Play(1);
        Random.InitState(3);
        SavedData.Clear();
        SavedData.SetInt("tutorialMode", 1);
        SavedData.SetInt("cat", 3);
        SavedData.SetString("catx", "-3");
        SavedData.SetString("catz", "1");
        foreach (var (toy, x) in toys)
        {
            SavedData.SetInt(toy.ToString(), 1);
            SavedData.SetString(toy + "x", x.ToString(CultureInfo.InvariantCulture));
            SavedData.SetString(toy + "z", "1");
        }
        play.Do("wait 1\nclick Play\nwait 3.6");
        return play;
    }

    private static AnimalBehaviour Cat => EngineLoop.Active<AnimalBehaviour>().First();

    private static T Get<T>() where T : Component => EngineLoop.Active<T>().First();

    // Screen pixels of a world point, for typed commands.
    private static string At(Vector3 world)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(world);
        return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", s.x, s.y);
    }

    // Picks the cat up by its middle and lets go over the given point.
    private static void Drop(Play play, Vector3 at)
    {
        play.Do($"touch {At(Cat.transform.position + Vector3.up * 0.6f)}\nwait 0.1\nmove {At(at)}\nwait 0.4\nrelease");
    }

    private static void Tap(Play play, Vector3 at) => play.Do($"tap {At(at)}\nwait 0.05");

    [Fact]
    public void TrampolineTakesADroppedAnimalBouncesItAndLetsItGoWithACooldown()
    {
        using var play = Room((ToyType.Trampoline, 0));
        var toy = Get<ToyTrampoline>();
        Drop(play, new Vector3(0, 0.3f, 1));
        Assert.Equal(ToyState.Equipping, toy.state);
        Assert.Equal(EquipType.Force, toy.equipType);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Equipped, toy.state);
        Assert.Equal(AnimalState.InToy, Cat.state);
        float top = 0;
        for (int i = 0; i < 40 && toy.state == ToyState.Equipped; i++)
        {
            play.Do("wait 0.1");
            top = Mathf.Max(top, Cat.transform.position.y);
        }
        Assert.True(top > 1.5f, "bounced to " + top);
        play.Do("wait 1.5");
        Assert.Equal(ToyState.Empty, toy.state);
        Assert.NotEqual(AnimalState.InToy, Cat.state);
        for (int i = 0; i < 20; i++)
        {
            play.Do("wait 0.1");
            Assert.Equal(ToyState.Empty, toy.state);
        }
    }
}
