/*
 * Builds a Spine controller for the treadmill animal and registers Idle, RunNormal and RunCrazy on
 * track 0 from the inspector-assigned references. Init must run before the SpineAni fields or
 * TrackMovement are used.
 */
using UnityEngine;
using Spine.Unity;

public class AnimationListTreadmill : AnimationListBase
{
    public AnimationReferenceAsset IdleRef;
    public AnimationReferenceAsset RunNormalRef;
    public AnimationReferenceAsset RunCrazyRef;

    public SpineAni Idle;
    public SpineAni RunNormal;
    public SpineAni RunCrazy;

    public SkeletonAnimation skeleton;

    [HideInInspector]
    public SpineTrack TrackMovement;

    public override SpineAnimationsController Init()
    {
        actions = new SpineAnimationsController(skeleton);

        Idle = actions.AddRef(IdleRef, 0);
        RunNormal = actions.AddRef(RunNormalRef, 0);
        RunCrazy = actions.AddRef(RunCrazyRef, 0);

        // All three animations share track 0, so playing one replaces another.
        TrackMovement = actions.GetTrack(0);

        return actions;
    }

   


}
