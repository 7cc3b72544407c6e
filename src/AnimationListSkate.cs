/*
 * Builds a Spine controller for the skate animal and registers Idle, RideLeft and RideRight on
 * track 0 from the inspector-assigned references. Init must run before the SpineAni fields or
 * TrackMovement are used.
 */
using UnityEngine;
using Spine.Unity;

public class AnimationListSkate : AnimationListBase
{
    public AnimationReferenceAsset IdleRef;
    public AnimationReferenceAsset RideLeftRef;
    public AnimationReferenceAsset RideRightRef;

    public SpineAni Idle;
    public SpineAni RideLeft;
    public SpineAni RideRight;

    public SkeletonAnimation skeleton;

    [HideInInspector]
    public SpineTrack TrackMovement;

    public override SpineAnimationsController Init()
    {
        actions = new SpineAnimationsController(skeleton);

        Idle = actions.AddRef(IdleRef, 0);
        RideLeft = actions.AddRef(RideLeftRef, 0);
        RideRight = actions.AddRef(RideRightRef, 0);

        // All three animations share track 0, so playing one replaces another.
        TrackMovement = actions.GetTrack(0);

        return actions;
    }




}
