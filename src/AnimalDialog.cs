/*
 * Drives a conversation between two AnimalBehaviour instances, choosing animations, emoji bubbles
 * and durations at random. Init assigns left and right roles by angle, picks a Short or Long
 * dialog, starts the opening actions and sets the state to InProgress. The owner must then call
 * Update every frame. In a Short dialog, each side counts down its own timer and is released on
 * its own. In a Long dialog, the sides take turns: one speaks while the other plays a response,
 * until the turn count reaches iterations or either animal stops Talking. EndDialog marks the
 * dialog Completed and drops both references, so later Update calls return at once.
 */
using Spine;
using System;
using UnityEngine;

public class AnimalDialog
{
    public AnimalDialogState state;

    /// <summary>
    /// Per-side countdowns in seconds; Init and InitNewDialogAction set them from [communicateMin,
    /// communicateMax), and the emoji bubble also uses them as its display time.
    /// </summary>
    float animalLeftTimer = 1;
    float animalRightTimer = 1;
    float communicateMin = 2.5f;
    float communicateMax = 5f;

    float minCommunicateAngle = 30;
    float maxCommunicateAngle = 150;

    int minIterations = 2;
    int maxIterations = 5;
    /// <summary>
    /// Target number of response turns in a Long dialog; Init draws it from the integer Range(2,
    /// 5), so it is 2, 3 or 4.
    /// </summary>
    int iterations = 1;

    AnimalBehaviour animalLeft;
    AnimalBehaviour animalRight;
    DialogType dialogType;
    DialogAction dialogAction;

    TrackEntry animalLeftAnimation;
    TrackEntry animalRightAnimation;

    /// <summary>
    /// Records which side last got WaitForResponse; Update counts down the other side's timer,
    /// since that side is the one speaking.
    /// </summary>
    WaitingSide waitingSide;

    /// <summary>
    /// Counts WaitForResponse calls; Update ends a Long dialog once this reaches iterations.
    /// </summary>
    int iterationCount;
    /// <summary>
    /// _angle decides the roles: below 30 _animal1 is left, above 150 _animal2 is left, and from 30
    /// to 150 inclusive neither branch assigns the sides.
    /// </summary>
    public void Init(AnimalBehaviour _animal1, AnimalBehaviour _animal2, float _angle)
    {
        animalLeftTimer = UnityEngine.Random.Range(communicateMin, communicateMax);
        animalRightTimer = UnityEngine.Random.Range(communicateMin, communicateMax);
        // The int overload of Random.Range excludes its upper bound, so each DialogType member has
        // an equal chance.
        dialogType = (DialogType)UnityEngine.Random.Range(0,Enum.GetNames(typeof(DialogType)).Length);

        iterations = UnityEngine.Random.Range(minIterations, maxIterations);

        // Resets both movement tracks before any dialog animation is queued.
        _animal1.ResetTrack(_animal1.animList.TrackMovement);
        _animal2.ResetTrack(_animal2.animList.TrackMovement);

        if (_angle < minCommunicateAngle)
        {
            animalLeft = _animal1;
            animalRight = _animal2;
        }
        if (_angle > maxCommunicateAngle)
        {
            animalRight = _animal1;
            animalLeft = _animal2;
        }

        // A Short dialog starts both animals acting at once; a Long dialog lets the left one speak
        // first while the right one waits to respond.
        if (dialogType == DialogType.Short)
        {
            InitNewDialogAction(animalLeft);
            InitNewDialogAction(animalRight);
        }
        else
        {
            InitNewDialogAction(animalLeft);
            WaitForResponse(animalRight);
        }


        _animal1.interactWithOtherAnimal(_animal2);
        _animal2.interactWithOtherAnimal(_animal1);
        // Update does nothing until this sets the state to InProgress, so this call has to come
        // last.
        StartDialog();
    }

    private void Start()
    {
        state = AnimalDialogState.Dismissed;
    }

    public void StartDialog()
    {
        state = AnimalDialogState.InProgress;
    }

    public void EndDialog()
    {
        state = AnimalDialogState.Completed;
        animalLeft = null;
        animalRight = null;
    }

    /// <summary>
    /// Plays a looping response animation that faces the partner (Right for the left animal, Left
    /// for the right one), then a random looping emotion. It also sets waitingSide and counts one
    /// turn.
    /// </summary>
    private void WaitForResponse (AnimalBehaviour _animal)
    {
        SpineAni responseAni;

        if (_animal == animalLeft)
        {
            responseAni = _animal.animList.GetResponseAnimByDirection(Direction.Right);

            animalLeft.PlayAnimation(_animal.animList.IdleRight, true);
            waitingSide = WaitingSide.Left;
        }
        else
        {
            responseAni = _animal.animList.GetResponseAnimByDirection(Direction.Left);
            animalRight.PlayAnimation(_animal.animList.IdleLeft, true);
            waitingSide = WaitingSide.Right;
        }

        _animal.PlayAnimation(responseAni, true);
        _animal.PlayRandomAnimation(_animal.animList.actionCommunicationEmotions, true);

        iterationCount += 1;
    }

    /// <summary>
    /// Starts one speaking action for _animal and restarts that side's timer first, because
    /// CommunicateEmoji reads the timer to set the bubble's duration.
    /// </summary>
    private void InitNewDialogAction(AnimalBehaviour _animal)
    {
        DialogAction randAction = (DialogAction)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DialogAction)).Length);
        
        if (_animal == animalLeft)
        {
            animalLeftTimer = UnityEngine.Random.Range(communicateMin, communicateMax);
        }
        else
        {
            animalRightTimer = UnityEngine.Random.Range(communicateMin, communicateMax);
        }

        // Long dialogs always override the random pick with Emoji.
        if (dialogType == DialogType.Long)
        {
            randAction = DialogAction.Emoji;
        }

        switch (dialogType)
        {
            case DialogType.Short:

                switch (randAction)
                {
                    case DialogAction.Animation:

                        // The left animal faces Right and the right animal faces Left, so each
                        // plays the facing animation that points toward its partner.
                        if (_animal == animalLeft)
                        {
                            var dir1 = animalLeft.animList.GetAnimByDirection(Direction.Right);
                            animalLeft.PlayAnimation(dir1, false);
                        }
                        else
                        {
                            var dir2 = animalRight.animList.GetAnimByDirection(Direction.Left);
                            animalRight.PlayAnimation(dir2, false);
                        }

                        // After the non-looping facing animation, Idle is queued, then a one-shot
                        // random emotion plays, and Neutral is queued as the animal's resting
                        // loop.
                        _animal.animController.AddToPlaySequence(_animal.animList.Idle, true);
                        _animal.PlayRandomAnimation(_animal.animList.actionCommunicationEmotions, false);
                        _animal.animController.AddToPlaySequence(_animal.animList.Neutral, true);

                        break;

                    case DialogAction.Emoji:

                        CommunicateEmoji(_animal);

                        if (_animal == animalLeft)
                        {
                            var dir1 = animalLeft.animList.GetAnimByDirection(Direction.Right);
                            animalLeft.PlayAnimation(dir1, true);
                        }
                        else
                        {
                            var dir2 = animalRight.animList.GetAnimByDirection(Direction.Left);
                            animalRight.PlayAnimation(dir2, true);
                        }

                        _animal.animController.PlayRandomAni(_animal.animList.actionCommunicationEmotions, false);
                        _animal.animController.AddToPlaySequence(_animal.animList.Neutral, true);

                        break;
                }

                break;

            case DialogType.Long:

                switch (randAction)
                {
                    case DialogAction.Animation:

                        if (_animal == animalLeft)
                        {
                            var dir1 = animalLeft.animList.GetAnimByDirection(Direction.Right);
                            animalLeft.PlayAnimation(dir1, true);
                        }
                        else
                        {
                            var dir2 = animalRight.animList.GetAnimByDirection(Direction.Left);
                            animalRight.PlayAnimation(dir2, true);
                        }

                        _animal.PlayRandomAnimation(_animal.animList.actionCommunicationEmotions, true);
                        break;

                    case DialogAction.Emoji:

                        CommunicateEmoji(_animal);
                        // In Long mode the speaker loops Talk and then plays the idle that faces
                        // its partner.
                        _animal.PlayAnimation(_animal.animList.Talk, true);

                        if (_animal == animalLeft)
                        {
                            animalLeft.PlayAnimation(animalLeft.animList.IdleRight, true);
                        }
                        else
                        {
                            animalRight.PlayAnimation(animalRight.animList.IdleLeft, true);
                        }

                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Uses the right timer unless _animal is the left animal. It shows a random MindBubbleEmoji
    /// for that many seconds and plays the conversation sound at the animal's x position.
    /// </summary>
    public void CommunicateEmoji(AnimalBehaviour _animal)
    {
        float time = animalRightTimer; 

        if (_animal == animalLeft)
        {
            time = animalLeftTimer;
        }

        _animal.mindBubble.ShowEmoji(UnityEngine.Random.Range(0, Enum.GetNames(typeof(MindBubbleEmoji)).Length), time);
        SoundController.instance.PlaySound(Sounds.AnimalConversation, 1, true, _animal.transform.position.x, 0f);
    }

    public void Update()
    {
        if (state != AnimalDialogState.InProgress)
            return;

        switch (dialogType)
        {
            case DialogType.Short:

                // Each side is handled on its own. When its timer expires it is sent back to
                // walking and cleared; if it leaves Talking earlier, it is only cleared.
                if (animalLeft != null)
                {
                    animalLeftTimer -= Time.deltaTime;

                    if (animalLeftTimer <= 0)
                    {
                        animalLeft.SetWalkstate();
                        animalLeft = null;
                        // This break leaves the whole dialog switch, so the right side and the end
                        // check wait for a later frame.
                        break;
                    }
                    else if (animalLeft.state != AnimalState.Talking)
                    {
                        animalLeft = null;
                    }
                }

                if (animalRight != null)
                {
                    animalRightTimer -= Time.deltaTime;

                    if (animalRightTimer <= 0)
                    {
                        animalRight.SetWalkstate();
                        animalRight = null;
                        break;
                    }
                    else if (animalRight.state != AnimalState.Talking)
                    {
                        animalRight = null;
                    }
                }

                // The dialog completes only after both sides have been cleared.
                if (animalLeft == null && animalRight == null)
                {
                    EndDialog();
                }

                break;

            case DialogType.Long:

                // If either animal stops Talking, the other is sent back to walking and the dialog
                // ends immediately.
                if (animalLeft != null && animalRight != null )
                {
                    if (animalRight.state != AnimalState.Talking)
                    {
                        animalLeft.SetWalkstate();
                        EndDialog();
                        break;
                    }
                    else if (animalLeft.state != AnimalState.Talking)
                    {
                        animalRight.SetWalkstate();
                        EndDialog();
                        break;
                    }
                    else
                    {
                        switch (waitingSide)
                        {
                            case WaitingSide.Left:

                                animalRightTimer -= Time.deltaTime;

                                // The speaker's timer has run out: either finish the dialog or
                                // swap roles. Example on a new instance with iterations 3: Init
                                // makes the count 1 and two swaps raise it to 3, so the dialog
                                // ends when the third speaker's timer runs out.
                                if (animalRightTimer <= 0)
                                {
                                    if (iterationCount >= iterations)
                                    {
                                        animalLeft.SetWalkstate();
                                        animalRight.SetWalkstate();

                                        EndDialog();

                                        break;
                                    }
                                    else
                                    {
                                        InitNewDialogAction(animalLeft);
                                        WaitForResponse(animalRight);

                                        break;
                                    }
                                }

                                break;

                            case WaitingSide.Right:

                                animalLeftTimer -= Time.deltaTime;

                                if (animalLeftTimer <= 0)
                                {
                                    if (iterationCount >= iterations)
                                    {
                                        animalLeft.SetWalkstate();
                                        animalRight.SetWalkstate();
                                        EndDialog();

                                        break;
                                    }
                                    else
                                    {
                                        InitNewDialogAction(animalRight);
                                        WaitForResponse(animalLeft);

                                        break;
                                    }
                                }

                                break;
                        }
                    }
                }

                break;
        }
    }
}
