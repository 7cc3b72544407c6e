/*
 * Drives a skateboard toy whose own Spine animation and optional Animator play alongside the
 * rider's, in the order equip, ride, then remove. Start builds the animation controller and shows
 * idle, and EndEquip raises the rider's pivot, starts the ride and starts the rider's animation.
 * Each touch picks a trick and restarts the cycle count. Update stops the ride once the cycle
 * count reaches its limit, and EquipedUpdate keeps the rider on the board until the animation
 * event reports a finished cycle, which triggers removal.
 */
using UnityEngine;

public class ToySkate : ToyBase
{
	private ToyAnimationEventSkate animationEvent;

	[HideInInspector]
	public AnimationListSkate animList;

	public Transform skateboard;

	/// <summary>
	/// Cycle limit while the ride is in Force mode; a touch switches an equipped toy to Force.
	/// </summary>
	private int maxCyclesForced = 5;

	/// <summary>
	/// Cycle limit for an Auto ride, so an untouched ride stops after one cycle.
	/// </summary>
	private int maxCyclesAuto = 1;

	public AnimationClip defaultIdle;

	public AnimationClip[] tricks;

	public int currentTrick;

	public override void Awake()
	{
		base.Awake();
		animationEvent = spineObject.GetComponent<ToyAnimationEventSkate>();
	}

	private void Start()
	{
		// The skeleton is initialized before Init so that the returned controller can play clips
		// straight away.
		animList = (AnimationListSkate)GetComponent(typeof(AnimationListSkate));
		animList.skeleton.Initialize(overwrite: false);
		animController = animList.Init();
		animController.PlayAni(animList.Idle, loop: false);
	}

	private void OnEnable()
	{
		if (state == ToyState.Equipped)
		{
			BeginToyAnimation();
		}
	}

	/// <summary>
	/// Clears the cycle state left over from a previous ride before the base equip runs.
	/// </summary>
	public override void BeginEquip(GameObject obj)
	{
		if (animationEvent != null)
		{
			animationEvent.Reset();
		}
		base.BeginEquip(obj);
	}

	public override void BeginToyAnimation()
	{
		if (animator != null)
		{
			animator.Play("skate_begin");
		}
		animController.PlayAni(animList.RideLeft, loop: false);
	}

	public override void StopToyAnimation()
	{
		if (animator != null)
		{
			animator.Play("skate_end");
		}
		animController.PlayAni(animList.Idle, loop: false);
	}

	public override void OnTouch(DorvaraTouch _touch)
	{
		// A touch on an equipped toy turns it into a Force ride, which raises the cycle limit from
		// 1 to 5.
		base.OnTouch(_touch);
		if (state == ToyState.Equipped)
		{
			equipType = EquipType.Force;
		}
		// The integer Random.Range excludes its upper bound, so index 0 is never chosen; with 4
		// tricks the result is 1, 2 or 3.
		currentTrick = Random.Range(1, tricks.Length);
		animator.SetInteger("trickNum", currentTrick);
		// Restarting the count means each touch grants a full new set of cycles before Update
		// stops the ride.
		animationEvent.cyclesCompleted = 0;
	}

	public override void EndEquip()
	{
		base.EndEquip();
		RaiseAnimalPivot();
		BeginToyAnimation();
		BeginAnimalAnimation();
	}

	public void BeginAnimalAnimation()
	{
		animal.animController.PlayAni(animal.animList.ToungeOut, loop: true);
	}

	/// <summary>
	/// Moves the root up 0.6 along the toy's up axis and sets the first child to -0.6 on its local
	/// up axis. LowerAnimalPivot undoes this, so each raise needs exactly one lower, or the rider
	/// drifts 0.6 per ride.
	/// </summary>
	private void RaiseAnimalPivot()
	{
		animal.transform.position += base.transform.up * 0.6f;
		animal.transform.GetChild(0).localPosition = Vector3.up * -0.6f;
	}

	private void LowerAnimalPivot()
	{
		animal.transform.position -= base.transform.up * 0.6f;
		animal.transform.GetChild(0).localPosition = Vector3.zero;
	}

	private void IsAnimCycleCompleted(int _maxCycles)
	{
		// Resets the count before stopping so that the stop is not repeated on the next frame.
		if (animationEvent != null && animationEvent.cyclesCompleted >= _maxCycles)
		{
			animationEvent.cyclesCompleted = 0;
			StopToyAnimation();
		}
	}

	public override void BeginRemove()
	{
		// The pivot is lowered before the base removal runs, which undoes the raise done in
		// EndEquip.
		LowerAnimalPivot();
		base.BeginRemove();
		StopToyAnimation();
		if (animationEvent != null)
		{
			animationEvent.Reset();
		}
	}

	public override void Update()
	{
		base.Update();
		switch (equipType)
		{
		case EquipType.Auto:
			IsAnimCycleCompleted(maxCyclesAuto);
			break;
		case EquipType.Force:
			IsAnimCycleCompleted(maxCyclesForced);
			break;
		}
	}

	public override void EquipedUpdate()
	{
		// The rider is placed 0.6 above the snap point along the board's up axis, matching the
		// raised pivot.
		animalGameObject.transform.position = toySnapPosition.transform.position + skateboard.up * 0.6f;
		animalGameObject.transform.rotation = toySnapPosition.transform.rotation;
		if (animationEvent.isCycleCompleted)
		{
			// The flag is cleared after BeginRemove so the removal is triggered only once per
			// finished cycle.
			BeginRemove();
			animationEvent.isCycleCompleted = false;
		}
	}
}
