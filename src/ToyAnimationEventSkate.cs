/*
 * Receives the skateboard's animation events and acts on the ToySkate found in its parents during
 * Start; no event can be handled before Start has cached that reference. Events switch the ride
 * direction, clear the animator's trick number, drive the rider's in-air and landing animations,
 * count idle cycles and flag the end animation. Reset clears the counters.
 */
using UnityEngine;

public class ToyAnimationEventSkate : ToyAnimationEventBase
{
    public int wheelRotateDirection;
    public int cyclesCompleted;
    public bool isCycleCompleted;

    private ToySkate skate;

    void Start()
    {
        isCycleCompleted = false;
        cyclesCompleted = 0;
        skate = GetComponentInParent<ToySkate>();
    }
    public void Reset()
    {
        isCycleCompleted = false;
        cyclesCompleted = 0;
    }

    /// <summary>
    /// A value of -1 plays the left ride and left idle; any other value plays the right ones.
    /// </summary>
    public void ChangeWheelDirection(int _direction)
    {
        SoundController.instance.PlaySound(Sounds.SkateboardRide,1,true,transform.position.x,0.25f);
        if (_direction == -1)
        {
            skate.animController.PlayAni(skate.animList.RideLeft);
            skate.animal.animController.PlayAni(skate.animal.animList.IdleLeft);
        }
        else
        {
            skate.animController.PlayAni(skate.animList.RideRight);
            skate.animal.animController.PlayAni(skate.animal.animList.IdleRight);
        }
    }

    public void ResetTrickNumber()
    {
        // Writes the same zero to the "trickNum" animator parameter so the field and the animator
        // stay in step.
        skate.currentTrick = 0;
        skate.animator.SetInteger("trickNum", skate.currentTrick);
    }

    public void EndAnimationCompleted()
    {
        isCycleCompleted = true;
    }

    public void BeginInAirAnim()
    {
        skate.animal.animController.PlayAni(skate.animal.animList.InTheAir, true);
        skate.animal.animController.PlayAni(skate.animal.animList.Surprise, true);
    }
    public void EndInAirAnim()
    {
        skate.animal.animController.PlayAni(skate.animal.animList.Idle, true);
        skate.animal.animController.PlayAni(skate.animal.animList.ToungeOut, true);
    }
    public void IdleCycleCompleted()
    {
        cyclesCompleted++;
    }

    void Update()
    {
        
    }
}
