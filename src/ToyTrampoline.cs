using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bounces the animal in place on a trampoline, with each landing starting the next jump, and
/// removes it after a set number of jumps. AnimateJump moves the animal along a parabola whose
/// start and end are both the snap point, and rotates it when a bonus is active. A touch picks a
/// random bonus, which the next StartJump applies as a higher jump with a spin taken from
/// bonusPairs. EndEquip raises the animal's pivot and makes the animal and toy colliders ignore
/// each other; BeginRemove lowers the pivot and EndRemove restores collision.
/// </summary>
public class ToyTrampoline : ToyBase
{
	public int jumpCount = 5;

	public float trampolineJumpSpeed = 1.5f;

	public float trampolineJumpHeight = 1.5f;

	private float bonusJumpHeight = 1f;

	/// <summary>
	/// Height of the current jump: trampolineJumpHeight, plus bonusJumpHeight when a bonus applies.
	/// </summary>
	private float finalJumpHeight;

	/// <summary>
	/// Total degrees turned during a bonus jump, taken from bonusPairs.
	/// </summary>
	private float bonusRotation;

	/// <summary>
	/// Starting angle of a bonus spin; -180 on the second jump of a 180 pair.
	/// </summary>
	private float currentRotation;

	private float jumpAnimPhase;

	private int jumpCounter;

	public AnimationClip trampolineAnimation;

	private BonusAction bonusAction;

	private bool rotate;

	public List<KeyValuePair<BonusAction, int>> bonusPairs;

	/// <summary>
	/// Holds Rotate180 after a first half turn, so the next jump adds the second half and the
	/// animal lands upright.
	/// </summary>
	private BonusAction prevBonusAction;

	public override void Awake()
	{
		base.Awake();
		bonusPairs = new List<KeyValuePair<BonusAction, int>>();
		bonusPairs.Add(new KeyValuePair<BonusAction, int>(BonusAction.Rotate180, 180));
		bonusPairs.Add(new KeyValuePair<BonusAction, int>(BonusAction.Rotate360, 360));
		bonusPairs.Add(new KeyValuePair<BonusAction, int>(BonusAction.RotateNegative360, -360));
		bonusPairs.Add(new KeyValuePair<BonusAction, int>(BonusAction.Rotate720, 720));
		bonusAction = BonusAction.None;
	}

	public bool AnimateJump(Vector3 _startPos, Vector3 _endPos)
	{
		// With the default speed of 1.5 the phase reaches 1 after about 0.67 seconds.
		jumpAnimPhase += Time.deltaTime * trampolineJumpSpeed;
		// The 0.6 lift matches the pivot raise done in EndEquip.
		animalGameObject.transform.position = World.Parabola(_startPos, _endPos, finalJumpHeight, jumpAnimPhase) + Vector3.up * 0.6f;
		if (rotate)
		{
			Quaternion targetRotation = Quaternion.Euler(new Vector3(0f, 0f, jumpAnimPhase * bonusRotation + currentRotation));
			// The Slerp weight is phase times 2, so the animal catches up with the target by
			// mid-jump and then follows it.
			animal.transform.rotation = Quaternion.Slerp(animal.transform.rotation, targetRotation, jumpAnimPhase * 2f);
		}
		if (jumpAnimPhase >= 1f)
		{
			// Snaps to the exact landing point, because the phase can overshoot 1.
			animalGameObject.transform.position = _endPos + Vector3.up * 0.6f;
			return true;
		}
		return false;
	}

	public override void EndEquip()
	{
		base.EndEquip();
		// The toy's collider must not push the animal during jumps; EndRemove turns collision back
		// on.
		Physics.IgnoreCollision(animal.myCollider, myCollider, ignore: true);
		animalGameObject.GetComponent<SphereCollider>().enabled = true;
		animal.animList.TrackMovement.setTimeScale(2f);
		animal.animList.TrackEmotion.setTimeScale(2f);
		animal.transform.position += base.transform.up * 0.6f;
		animal.transform.GetChild(0).localPosition = Vector3.up * -0.6f;
		StartJump();
	}

	private void StartJump()
	{
		SoundController.instance.PlaySound(Sounds.TrampolineHit, 1f, isSpatial: true, base.transform.position.x, 0f);
		finalJumpHeight = trampolineJumpHeight;
		rotate = false;
		currentRotation = 0f;
		// Trace: jump A with Rotate180 turns 0 to 180 and stores Rotate180; jump B starts at -180
		// and turns 180 more, ending at 0, and clears prevBonusAction.
		if (prevBonusAction == BonusAction.Rotate180)
		{
			currentRotation = -180f;
			bonusAction = BonusAction.Rotate180;
		}
		foreach (KeyValuePair<BonusAction, int> bonusPair in bonusPairs)
		{
			if (bonusAction == bonusPair.Key)
			{
				bonusRotation = bonusPair.Value;
			}
		}
		if (bonusAction != BonusAction.None)
		{
			SoundController.instance.PlaySound(Sounds.AnimalYaaYY);
			prevBonusAction = ((prevBonusAction != BonusAction.Rotate180) ? bonusAction : BonusAction.None);
			animal.EnableRotation();
			finalJumpHeight += bonusJumpHeight;
			bonusAction = BonusAction.None;
			rotate = true;
			// A bonus resets the counter, so the animal gets a full set of jumps afterwards.
			jumpCounter = 0;
		}
		if (animator != null && trampolineAnimation != null)
		{
			animator.Play(trampolineAnimation.name);
		}
		animal.animController.PlayAni(animal.animList.Squat, loop: false);
		animal.animController.AddToPlaySequence(animal.animList.InTheAir, loop: true);
		// Each call adds one to the counter; with jumpCount 5, the sixth StartJump after a reset
		// calls BeginRemove.
		if (jumpCounter >= jumpCount)
		{
			BeginRemove();
			jumpCounter = 0;
		}
		jumpCounter++;
	}

	public override void BeginRemove()
	{
		base.BeginRemove();
		jumpAnimPhase = 0f;
		animal.transform.position -= base.transform.up * 0.6f;
		animal.transform.GetChild(0).localPosition = Vector3.zero;
		animal.DisableRotation();
	}

	public override void EndRemove()
	{
		Physics.IgnoreCollision(animal.myCollider, myCollider, ignore: false);
		base.EndRemove();
	}

	public override void EquipedUpdate()
	{
		// Start and end are both the snap point, so the jump is a vertical hop in place.
		if (AnimateJump(toySnapPosition.transform.position, toySnapPosition.transform.position))
		{
			jumpAnimPhase = 0f;
			StartJump();
			if (!rotate)
			{
				animalGameObject.transform.rotation = Quaternion.identity;
			}
		}
	}

	public override void OnTouch(DorvaraTouch _touch)
	{
		base.OnTouch(_touch);
		// The integer Random.Range(0, 4) gives 0 to 3, cast to a BonusAction.
		bonusAction = (BonusAction)Random.Range(0, 4);
	}
}
