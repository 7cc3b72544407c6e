/*
 * Restores and runs animals resting on a bed's seats. Seats are numbered from 0 to timers.Length -
 * 1, and animals and animalPositions use the same seat numbers. Start reads each seat's saved
 * flag, end time, animal id and self flag: it either puts a still-resting animal back in its seat
 * or frees the seat. A collision places an eligible animal in the first empty seat through
 * BeginEquip. After that, Update moves each animal through its states: Equipping jumps it into its
 * seat, Equipped waits for the seat's timer, and Removing jumps it back out. FinalizeEquip saves
 * the seat and starts its timer, and FinalizeRemove clears both.
 */
using System;
using System.Text;
using UnityEngine;

public class BedBehaviour : MonoBehaviour
{
    // references
    public HoverFeedback hoverFeedback;
    /// <summary>
    /// Also sets the number of seats, because every seat loop runs to timers.Length.
    /// </summary>
    public Timer[] timers;
    public Transform[] animalPositions;
    /// <summary>
    /// The animal in each seat, or null when the seat is free. Update works only on entries that
    /// are not null.
    /// </summary>
    public AnimalBehaviour[] animals;
    /// <summary>
    /// Part of every saved key, so beds of different types keep separate seat data. For example,
    /// seat 1 on bed type 2 uses "BedSeat1Active2".
    /// </summary>
    public int bedType;

    // internal
    public float jumpHeight;
    /// <summary>
    /// Jump start point, shared by all seats, so it holds whichever animal most recently began
    /// equipping or removing.
    /// </summary>
    private Vector3 startPos;
    private bool beginEquip = false;

    // used for smoothdamp movement
    public float smoothTime = 0.1f;
    private Vector3 smoothVelocity;
    /// <summary>
    /// One angular velocity for the whole bed, carried from frame to frame by SmoothDampAngle in
    /// AnimateFromTo.
    /// </summary>
    private float smoothAngleVelocity;

    private void Start()
    {
        for( int i = 0; i < timers.Length; i++ )
        {
            // Active is 1 only between FinalizeEquip and FinalizeRemove, or until the saved end
            // time is found to have passed here.
            if( CalneNor.SavedData.GetInt( "BedSeat" + i + "Active" + bedType, 0 ) == 1 )
            {
                // Reads back the end time that FinalizeEquip saved with targetTime.ToString().
                DateTime dt = DateTime.Parse( CalneNor.SavedData.GetString( "BedSeat" + i + bedType, null ) );
                // The rest ended while the game was closed, so the seat is freed without a jump.
                // The animal gets its self flag back and a 60 s cooldown on this bed.
                if( DateTime.Now > dt )
                {
                    timers[i].Hide();
                    CalneNor.SavedData.SetInt( "BedSeat" + i + "Active" + bedType, 0 );
                    AnimalBehaviour animal = World.instance.FindAnimalByID( CalneNor.SavedData.GetInt( "BedSeat" + i + "Animal" + bedType, 0 ) );
                    if( animal == null )
                        continue;
                    animal.selfSleep = CalneNor.SavedData.GetInt( "BedSeat" + i + "Self" + bedType, 0 ) == 1 ? true : false;
                    animal.coolDownTimer.StartTimer( gameObject, 60.0f );
                }
                else
                {
                    timers[i].Show();
                    timers[i].SetTime( dt, true, "BedSeatStart" + i + bedType );
                    AnimalBehaviour animal = World.instance.FindAnimalByID( CalneNor.SavedData.GetInt( "BedSeat" + i + "Animal" + bedType, 0 ) );
                    if( animal == null )
                    {
                        timers[i].Hide();
                        CalneNor.SavedData.SetInt( "BedSeat" + i + "Active" + bedType, 0 );
                        continue;
                    }
                    for( int j = 0; j < timers.Length; j++ )
                    {
                        if( IsSeatEmpty( j ) )
                        {
                            animal.InitBedSeatData( i, true, false );
                            // equipLoad true skips the jump and sets Equipped at once, so Update
                            // only polls the restored timer. The lines below put the animal
                            // straight into its lying pose at the seat.
                            BeginEquip( animal, true );
                            animal.animController.PlayAni( animal.animList.Lay, true );
                            animal.animController.PlayAni( animal.animList.EyesClose, false );
                            animal.jumpTime = 1.0f;
                            animal.transform.position = animalPositions[animal.bedSeat].position;
                            break;
                        }
                    }
                }
            }
            else
            {
                timers[i].Hide();
            }
        }
    }

    public void OnCollisionEnter( Collision other )
    {
        AnimalBehaviour animal = other.gameObject.GetComponent<AnimalBehaviour>();
        // Animals that are waiting for food, in a toy, strongly swiped, being dragged, or still
        // cooling down on this bed are ignored.
        if( animal == null 
            || animal.state == AnimalState.WaitingForFood
            || animal.state == AnimalState.InToy 
            || animal.interact_type == InteractionTypes.StrongSwipe
            || animal.state == AnimalState.Dragging
            || !animal.coolDownTimer.IsCoolDownCompleteForObject( gameObject ) )
        {
            return;
        }
        // Takes the first free seat. When every seat is full, nothing happens.
        for( int i = 0; i < timers.Length; i++ )
        {
            if( IsSeatEmpty( i ) )
            {
                animal.InitBedSeatData( i, true, true );
                BeginEquip( animal );
                break;
            }
        }
    }


    private void PerformJump( AnimalBehaviour _animal, Vector3 _from, Vector3 _to, AnimalBedState _finalState )
    {
        // One step per frame. Start waits for the squat clip to finish, InAir moves the animal
        // along the arc, and End waits for any queued squat, then lays the animal down and
        // finalizes.
        switch( _animal.jumpState )
        {
            case AnimalJumpState.Start:
            {
                if( _animal.trackEntry != null && _animal.trackEntry.IsComplete )
                {
                    _animal.jumpState = AnimalJumpState.InAir;
                    _animal.trackEntry = null;
                    _animal.animController.PlayAni( _animal.animList.InTheAir, false );
                }
                break;
            }
            case AnimalJumpState.InAir:
            {
                // Queues a landing squat once, when jumpTime reaches 0.85. The null check keeps it
                // from being played again.
                if( _animal.trackEntry == null && _animal.jumpTime >= 0.5f * 1.7f )
                {
                    _animal.trackEntry = _animal.animController.PlayAni( _animal.animList.Squat, false );
                }

                if( AnimateFromTo( _animal, _from, _to, 0.0f ) )
                {
                    _animal.jumpState = AnimalJumpState.End;
                    // Snaps to the exact target, because the last arc step can go past jumpTime 1.
                    _animal.transform.position = _to;
                }
                break;
            }
            case AnimalJumpState.End:
            {
                if( _animal.trackEntry != null )
                {
                    if( _animal.trackEntry.IsComplete )
                    {
                        _animal.trackEntry = null;
                        _animal.animController.PlayAni( _animal.animList.Lay, true );
                        _animal.animController.PlayAni( _animal.animList.EyesClose, false );
                        _animal.animalBedState = _finalState;
                        if( _finalState == AnimalBedState.Equipped )
                        {
                            FinalizeEquip( _animal );
                        }

                        if( _finalState == AnimalBedState.Removed )
                        {
                            FinalizeRemove( _animal );
                        }
                    }
                }
                else
                {
                    _animal.animController.PlayAni( _animal.animList.Lay, true );
                    _animal.animController.PlayAni( _animal.animList.EyesClose, false );
                    _animal.animalBedState = _finalState;
                    if( _finalState == AnimalBedState.Equipped )
                    {
                        FinalizeEquip( _animal );
                    }

                    if( _finalState == AnimalBedState.Removed )
                    {
                        FinalizeRemove( _animal );
                    }
                }
                break;
            }
        }
    }

    public void BeginEquip( AnimalBehaviour _animal, bool equipLoad = false )
    {
        // Animals that cannot interact or cannot use this bed are turned away, so no seat is
        // taken.
        if( _animal == null || !_animal.CanInteract() || !_animal.CanUseObject( gameObject ) )
            return;

        _animal.animList.TrackMovement.setTimeScale( 2.0f );
        _animal.SetState( AnimalState.InBed );
        // Taking the seat here makes IsSeatEmpty false right away. This keeps a second collision
        // in the same frame out of this seat.
        animals[_animal.bedData.seat] = _animal;
        _animal.bedSeat = _animal.bedData.seat;
        // A trigger collider with a kinematic body stops physics from fighting the scripted jump
        // while the animal is parented to the bed.
        _animal.myCollider.isTrigger = true;
        _animal.rb.isKinematic = true;

        _animal.jumpState = AnimalJumpState.InAir;
        // Where the animal lands when it leaves the bed: 0.5 right and 1 back from where it
        // entered, with y taken from the floor height at that z.
        _animal.beginPos = _animal.transform.position + new Vector3( 0.5f, 0, -1 );
        _animal.beginPos.y = World.instance.GetYFromZ( _animal.beginPos.z );
        startPos = _animal.transform.position;
        _animal.transform.SetParent( transform, true );
        _animal.jumpTime = 0.0f;
        // An animal that walked in on collision squats first and jumps once the clip ends. Any
        // other animal starts in the air at once.
        if( _animal.bedData.enterOnCollision )
        {
            _animal.jumpState = AnimalJumpState.Start;
            _animal.trackEntry = _animal.animController.PlayAni( _animal.animList.Squat, false );
        }

        _animal.animalBedState = equipLoad ? AnimalBedState.Equipped : AnimalBedState.Equipping;
    }

    private void UpdateEquiped( AnimalBehaviour _animal )
    {
        // Checked every frame while Equipped. When the timer finishes, the hop-out jump starts.
        if( timers[_animal.bedSeat].IsDone() )
        {
            timers[_animal.bedSeat].Hide();
            BeginRemove( _animal );
        }
    }


    private void BeginRemove( AnimalBehaviour _animal )
    {
        _animal.jumpTime = 0.0f;
        startPos = _animal.transform.position;

        // Starts the 60 s cooldown when leaving begins, so the landing collision cannot put the
        // animal straight back in a seat.
        _animal.coolDownTimer.StartTimer( gameObject, 60.0f );


        _animal.trackEntry = _animal.animController.PlayAni( _animal.animList.Squat, false );
        _animal.animController.PlayAni( _animal.animList.Neutral, false );
        _animal.jumpState = AnimalJumpState.Start;
        _animal.animalBedState = AnimalBedState.Removing;
    }

    private void FinalizeEquip( AnimalBehaviour _animal )
    {
        _animal.Sleep();
        CalneNor.SavedData.SetInt( "BedSeat" + _animal.bedSeat + "Self" + bedType, _animal.bedData.enterOnCollision ? 1 : 0 );
        CalneNor.SavedData.SetInt( "BedSeat" + _animal.bedSeat + "Active" + bedType, 1 );
        CalneNor.SavedData.SetInt( "BedSeat" + _animal.bedSeat + "Animal" + bedType, _animal.animalData.id );
        if( _animal.bedData.showTimer )
        {
            // Rest time grows with the square of the animal count, rounded down to a multiple of
            // 10 and then increased by 10. For example, 7 animals give 49, then 40 + 10 = 50 s,
            // and 0 animals give 10 s.
            int iTime = World.instance.animals.Count * World.instance.animals.Count;
            iTime = iTime - ( iTime % 10 ) + 10;
            if( iTime < 10 )
                iTime = 10;
            timers[_animal.bedSeat].Show();
            timers[_animal.bedSeat].SetTime( System.TimeSpan.FromSeconds( iTime ), false, "BedSeatStart" + _animal.bedSeat + bedType );
            // Saves the end time so Start can restore or expire this seat on the next launch.
            CalneNor.SavedData.SetString( "BedSeat" + _animal.bedSeat + bedType, timers[_animal.bedSeat].targetTime.ToString() );
        }

        TryEnableHoverFeedback();
    }
    private void FinalizeRemove( AnimalBehaviour _animal )
    {
        _animal.jumpTime = 0.0f;

        _animal.animList.TrackMovement.setTimeScale( 1.0f );
        _animal.coolDownTimer.StartTimer( gameObject, 60.0f );
        _animal.SetState( AnimalState.Walking );
        _animal.myCollider.isTrigger = false;
        _animal.rb.isKinematic = false;
        // Gives back physics and the world parent. Clearing Active and the seat entry frees the
        // seat for saves and for collisions.
        _animal.transform.SetParent( World.instance.gameParent, true );
        timers[_animal.bedSeat].Hide();
        CalneNor.SavedData.SetInt( "BedSeat" + _animal.bedSeat + "Active" + bedType, 0 );
        animals[_animal.bedSeat] = null;

        TryEnableHoverFeedback();
    }

    public bool AnimateFromTo( AnimalBehaviour _animal, Vector3 _startPos, Vector3 _endPos, float rotation = 0.0f )
    {
        // jumpTime is reset to 0 before every jump, so the jump sound plays only on the first
        // frame.
        if( _animal.jumpTime <= 0.0f )
        {
            SoundController.instance.PlaySound( Sounds.AnimalJump, 2.0f, true, transform.position.x );
        }
        // Moves 1.5 per second along the arc, so a full jump from 0 to 1 takes about 0.67 s.
        _animal.jumpTime += Time.deltaTime * 1.5f;
        _animal.transform.position = World.Parabola( _startPos, _endPos, jumpHeight, _animal.jumpTime );
        _animal.transform.eulerAngles = new Vector3( 0, 0, Mathf.SmoothDampAngle( _animal.transform.eulerAngles.z, rotation, ref smoothAngleVelocity, smoothTime ) );
        // This frame is the last one in InAir, because the caller moves to End when true is
        // returned, so the drop sound plays once.
        if( _animal.jumpTime >= 1.0f )
        {
            SoundController.instance.PlaySound( Sounds.AnimalDropOnBed, 1.0f, true, transform.position.x );
        }
        return _animal.jumpTime >= 1.0f;
    }

    public bool IsSeatEmpty( int seat )
    {
        return animals[seat] == null;
    }

    private void TryEnableHoverFeedback()
    {
        // Hover feedback is turned on only when every seat is free.
        bool openSpot = true;
        for( int i = 0; i < timers.Length; i++ )
        {
            if( !IsSeatEmpty( i ) )
            {
                openSpot = false;
                break;
            }
        }
        hoverFeedback.canHover = openSpot;
    }

    private void Update()
    {
        // Seat entries can be set to null during this loop by FinalizeRemove. The next frame skips
        // that seat.
        foreach( AnimalBehaviour animal in animals )
        {
            if( animal == null ) continue;
            switch( animal.animalBedState )
            {
                case AnimalBedState.Equipping:
                {
                    PerformJump( animal, startPos, animalPositions[animal.bedSeat].position, AnimalBedState.Equipped );
                    break;
                }
                case AnimalBedState.Equipped:
                {
                    UpdateEquiped( animal );
                    break;
                }
                case AnimalBedState.Removing:
                {
                    PerformJump( animal, animalPositions[animal.bedSeat].position, animal.beginPos, AnimalBedState.Removed );
                    break;
                }
            }
        }
    }
}
