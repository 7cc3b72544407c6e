/*
 * Each test starts the room scene only to get a running engine loop. It then adds one helper
 * component to a bare GameObject, sets its fields directly, runs timed frames and checks the
 * resulting transform or state.
 */
using GameHost;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The small animation and input helpers, each on a plain object in the room scene.
public class HelperTests
{
    [Fact]
    public void ARandomPulseStaysAroundTheStartScale()
    {
        using var play = new Play(1);
        var pulse = new GameObject("Pulse").AddComponent<LerpScale>();
        // With lerpCount at 0, the scale is checked every 0.05 seconds for 3 seconds and must stay
        // between 0.8 and 1.3.
        pulse.lerpCount = 0;
        pulse.StartRandomScaleLerp();
        for (int i = 0; i < 60; i++)
        {
            play.Do("wait 0.05");
            Assert.InRange(pulse.transform.localScale.x, 0.8f, 1.3f);
        }
    }

    [Fact]
    public void ACustomScaleLerpReachesASmallerTarget()
    {
        using var play = new Play(1);
        var lerp = new GameObject("Lerp").AddComponent<LerpScale>();
        lerp.customSpeed = 0.1f;
        // It scales from 1 down to 0.5, and after 2 seconds the state must be back to Neutral with
        // the scale at 0.5.
        lerp.StartCustomlerp(Vector3.one, Vector3.one * 0.5f, 0);
        play.Do("wait 2");
        Assert.Equal(LerpState.Neutral, lerp.lerpState);
        Assert.Equal(0.5f, lerp.transform.localScale.x, 3);
    }

    [Fact]
    public void AMirrorFollowsOnlyTheTargetsMovement()
    {
        using var play = new Play(1);
        var target = new GameObject("Target").transform;
        target.position = new Vector3(2, 0, 0);
        var mirror = new GameObject("Mirror").AddComponent<MirrorTargetMovement>();
        mirror.target = target;
        mirror.weight = -0.5f;
        play.Do("wait 0.1");
        // The target moves by +2 after the mirror is set. With a weight of −0.5 the mirror moves
        // −1 from the origin, so the target's first position of 2 adds nothing.
        target.position = new Vector3(4, 0, 0);
        play.Do("wait 0.1");
        Assert.Equal(-1f, mirror.transform.position.x, 3);
    }

    [Fact]
    public void ANewTrackLeavesTrackZeroPlaying()
    {
        using var play = new Play(1);
        SkeletonAnimation spine = MiniKit.Spine(new GameObject("Spine"), "Idle");
        // Asking for track 1 must not stop the Idle animation set on track 0.
        new SpineAnimationsController(spine).GetTrack(1);
        play.Do("wait 1.5");
        Assert.Equal("Idle", spine.AnimationName);
    }

    [Fact]
    public void TheAnimatedPartOfADisabledButtonDoesNotClickIt()
    {
        using var play = new Play(1);
        var button = new GameObject("Speaker").AddComponent<UnityEngine.UI.Button>();
        bool clicked = false;
        button.onClick.AddListener(() => clicked = true);
        button.interactable = false;
        var look = new GameObject("Look");
        look.transform.SetParent(button.transform);
        // The click is sent to the child, but the parent button is not interactable, so its
        // listener must not run.
        look.AddComponent<UIAnimatedButtonEventTrigger>().OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.False(clicked);
    }

    [Fact]
    public void AShakenItemStaysAtItsOwnPlace()
    {
        using var play = new Play(1);
        var item = new GameObject("Item").AddComponent<RectTransform>();
        item.localPosition = new Vector3(300, 0, 0);
        new GameObject("Shake").AddComponent<RandomItemShake>().objList = new[] { item };
        play.Do("wait 1");
        // After a second of shaking, the item's x must stay within one unit of its own 300.
        Assert.InRange(item.localPosition.x, 299f, 301f);
    }

    [Fact]
    public void ARandomLerpMovesAgainWhenRestarted()
    {
        using var play = new Play(1);
        var lerp = new GameObject("Lerp").AddComponent<LerpPosition>();
        lerp.bounds = new GameObject("Bounds").AddComponent<RectTransform>();
        lerp.bounds.sizeDelta = new Vector2(200, 100);
        lerp.obj = new GameObject("Obj").AddComponent<RectTransform>();
        lerp.StartRandomLerp();
        play.Do("wait 1");
        Vector3 stopped = lerp.obj.localPosition;
        // A restart after the first lerp has run must move the object again within 0.1 seconds.
        lerp.StartRandomLerp();
        play.Do("wait 0.1");
        Assert.NotEqual(stopped, lerp.obj.localPosition);
    }
}
