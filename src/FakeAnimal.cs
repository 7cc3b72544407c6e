/*
 * Drives a Spine-animated animal that loops an idle clip until isInteracting is set, then plays
 * one random looping reaction. ActivateWithData resets interaction, applies the animal's skin,
 * builds the animation lists once and starts playback through PlayAnimation. Update adds to a
 * counter on each frame the reaction entry reports IsComplete, and once the counter reaches the
 * repeat count it clears the entry and returns to idle. A swipe touch handed in through OnTouch
 * makes Update ask the toy to begin removal.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.Rendering;

public class FakeAnimal : MonoBehaviour 
{
    public Collider2D myCollider;

    public SkeletonAnimation spineObj;
    public SpineAnimationsController animController;

    public ToyBase toy;

    public bool isInteracting = false;

    private DorvaraTouch touch;
    private TrackEntry trackEntry;

    public Spine.Unity.AnimationReferenceAsset[] animsRef;
    public Spine.Unity.AnimationReferenceAsset[] idleAnimsRef;


    private List<SpineAni> anims;
    private List<SpineAni> idleAnims;
    private int repeatCounter;

    private int repeatCount = 3;

	public void ActivateWithData(AnimalBehaviour _animal)
	{
		isInteracting = false;
		// The skin name is the animal type's enum name; slots are reset to setup pose and the
		// state is applied to the skeleton afterwards.
		spineObj.Skeleton.SetSkin(_animal.animalData.type.ToString());
		spineObj.Skeleton.SetSlotsToSetupPose();
		spineObj.AnimationState.Apply( spineObj.Skeleton );
		
        if (animController == null)
        {
            animController = new SpineAnimationsController(spineObj);
        }

        InitAnims();
        PlayAnimation();
    }

    private void InitAnims()
    {
        // Runs only on the first activation and expects at least three entries in animsRef and two
        // in idleAnimsRef.
        if (anims == null || idleAnims == null)
        {
            anims = new List<SpineAni>();

            var reactionAp = animController.AddRef(animsRef[0], AnimationType.reaction);
            var sleepDown = animController.AddRef(animsRef[1], AnimationType.reaction);
            var happy = animController.AddRef(animsRef[2], AnimationType.reaction);

            anims.Add(reactionAp);
            anims.Add(sleepDown);
            anims.Add(happy);

            // Idle
            idleAnims = new List<SpineAni>();
            var idle1 = animController.AddRef(idleAnimsRef[0], AnimationType.reaction);
            var idle2 = animController.AddRef(idleAnimsRef[1], AnimationType.idle);

            idleAnims.Add(idle1);
            idleAnims.Add(idle2);
        }
    }

	private void PlayIdleAnimations()
    {
        animController.PlayAni(idleAnims[0], true);
    }

    public void PlayAnimation()
    {
        if (isInteracting == false)
        {
            PlayIdleAnimations();
            return;
        }

        // A reaction already running is left alone; the integer Random.Range excludes its max, so
        // repeatCount is 1 or 2.
        if (trackEntry == null)
        {
            trackEntry = animController.PlayAni(anims[Random.Range(0, anims.Count)], true);
            repeatCount = Random.Range(1, 3);
            repeatCounter = 0;
        }
    }

    public void OnTouch(DorvaraTouch _touch)
    {
        touch = _touch;
    }


    void Update()
    {
        if (trackEntry != null && trackEntry.IsComplete)
        {
            repeatCounter++;

            if (repeatCounter >= repeatCount)
            {
                isInteracting = false;
                trackEntry = null;
                PlayAnimation();
            }
        }

        if (touch != null)
        {
            // Non-swipe touches stay stored and are checked again next frame; a swipe is cleared
            // so removal is requested once.
            if (touch.gesture == TouchGesture.Swipe)
            {
                toy.BeginRemove();
                touch = null;
            }
        }
    }




}
