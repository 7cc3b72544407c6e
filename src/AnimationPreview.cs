/*
 * Previews a Spine animation in the editor and in play mode. Each frame it compares refAni and
 * loop with copies of their last values, rebuilds the controller and replays whenever either
 * changes, and applies timeScale to the track.
 */
using Spine.Unity;
using UnityEngine;

[ExecuteInEditMode]
public class AnimationPreview : MonoBehaviour
{
    SpineAnimationsController animations;
    SpineTrack track;
    public AnimationReferenceAsset refAni;
    AnimationReferenceAsset copyAni;
    public bool loop;
    bool loopCopy;
    public float timeScale = 1;


    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        // refAni is compared by reference, so assigning a different asset restarts playback.
        if (refAni != null && refAni != copyAni)
        {
            replay();

            copyAni = refAni;
        }

        if (loop != loopCopy)
        {
            replay();


            loopCopy = loop;
        }

        if (track != null)
        {
            track.setTimeScale(timeScale);
        }

    }

    void replay()
    {
        if (animations != null)
        {
            // Resets the old track before a new controller replaces the old one.
            animations.ResetTrack(track);
        }

        animations = new SpineAnimationsController(GetComponent<SkeletonAnimation>());
        var ani = animations.AddRef(refAni);
        animations.PlayAni(ani, loop);
        track = animations.GetTrack(0);

    }

}
