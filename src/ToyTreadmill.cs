using Spine;
using UnityEngine;

/// <summary>
/// Runs a treadmill that, in Force mode, speeds up one step per touch and throws the animal off
/// once it is touched again at top speed. EndEquip and the first touch of an Auto ride reset the
/// counters and start the running animations; OnTouch raises the sound pitch and calls
/// IncreaseSpeed. IncreaseSpeed walks through steps 1 to 4, and the next call after step 4 calls
/// RemoveWithForce, which launches the animal as a ragdoll and clears the toy's animal references.
/// Normal removal waits on canRemove, which Auto rides set when time runs out and Force rides set
/// only on an animation-complete event after time is up.
/// </summary>
public class ToyTreadmill : ToyBase
{
	private AnimationListTreadmill animList;

	public int clickLimit = 4;

	/// <summary>
	/// Set at step 4; the next IncreaseSpeed then throws the animal off.
	/// </summary>
	private bool isMaxSpeed;

	/// <summary>
	/// Gate for BeginRemove, set by EquipedUpdate for Auto rides or by the animation-complete
	/// handler for Force rides.
	/// </summary>
	private bool canRemove;

	public ParticleSystem smoke;

	private ParticleSystem smokeObj;

	private AudioSource treadmillIdle;

	/// <summary>
	/// Sound started by BeginEquip in Force mode and stopped when the run loop begins.
	/// </summary>
	private AudioSource preLoop;

	public override void Awake()
	{
		base.Awake();
		clickCounter = 0;
		isMaxSpeed = false;
	}

	private void Start()
	{
		animList = (AnimationListTreadmill)GetComponent(typeof(AnimationListTreadmill));
		animList.skeleton.Initialize(overwrite: false);
		animController = animList.Init();
		StopToyAnimation();
	}

	public override void BeginEquip(GameObject obj)
	{
		base.BeginEquip(obj);
		if (equipType == EquipType.Force)
		{
			preLoop = SoundController.instance.PlaySound(Sounds.TreadmillPreLoop);
		}
	}

	public override void EndEquip()
	{
		base.EndEquip();
		if (equipType == EquipType.Force)
		{
			clickCounter = 0;
			isMaxSpeed = false;
			BeginToyAnimation();
			BeginAnimalAnimation();
			IncreaseSpeed();
		}
		// Cleared on every equip, so a ride cannot end before its timer runs out.
		canRemove = false;
	}

	public override void EndRemove()
	{
		base.EndRemove();
		StopToyAnimation();
	}

	public override void BeginToyAnimation()
	{
		animController.PlayAni(animList.RunNormal, loop: true);
		animList.TrackMovement.setTimeScale(1f);
		if (preLoop != null)
		{
			preLoop.Stop();
		}
		treadmillIdle = SoundController.instance.PlayLoopSound(Sounds.TreadmillRun, isSpatial: true, base.transform.position.x);
	}

	private void BeginAnimalAnimation()
	{
		animal.animController.PlayAni(animal.animList.WalkRight, loop: true);
		animController.PlayAni(animList.RunNormal, loop: true);
		// Each call adds another handler; the handler only sets canRemove once equipedTimer has
		// reached timeInToy.
		animController.skeletonAnimation.AnimationState.Complete += delegate
		{
			if (equipedTimer >= timeInToy)
			{
				canRemove = true;
			}
		};
		animList.TrackMovement.setTimeScale(1f);
	}

	public override void StopToyAnimation()
	{
		animController.PlayAni(animList.Idle, loop: true);
	}

	private void RemoveWithForce()
	{
		hoverFeedback.canHover = true;
		hoverFeedback.GetComponent<Collider2D>().enabled = true;
		animalGameObject.GetComponent<AnimalBehaviour>().enabled = true;
		animalGameObject.gameObject.transform.SetParent(World.instance.gameParent, worldPositionStays: true);
		animalGameObject.GetComponent<SphereCollider>().enabled = true;
		animal.EnableRagdoll();
		animal.EnableRotation();
		animal.delayFrame = true;
		// Launch velocity is (-6.75, 4.95, 0) after multiplying by 4.5, plus a spin of -1 about z.
		Vector3 force = new Vector3(-1.5f, 1.1f, 0f);
		Vector3 torque = new Vector3(0f, 0f, -1f);
		animal.rb.AddTorque(torque, ForceMode.VelocityChange);
		animal.rb.AddForce(force * 4.5f, ForceMode.VelocityChange);
		Physics.IgnoreCollision(animal.myCollider, myCollider);
		// The state is set directly here, and the base removal is not used.
		state = ToyState.Removed;
		animal.animList.TrackMovement.setTimeScale(1f);
		StopToyAnimation();
		animal.animController.PlayAni(animal.animList.EyesClose, loop: false);
		animal.animController.PlayAni(animal.animList.Idle);
		clickCounter = 0;
		isMaxSpeed = false;
		animal.SetState(AnimalState.PhysicsTakeOver);
		if (smokeObj != null)
		{
			smokeObj.Stop();
			smokeObj.GetComponent<DestroyTimer>().DestroyIn(1f);
		}
		SoundController.instance.PlaySound(Sounds.TreadmillBreakdown);
		SoundController.instance.StopLoopSound(Sounds.TreadmillRun);
		animal.coolDownTimer.StartTimer(base.gameObject);
		// Clearing the references leaves the toy free; code after this point must not use animal.
		animal = null;
		animalGameObject = null;
	}

	public override void BeginRemove()
	{
		// Without canRemove the call does nothing, and EquipedUpdate will call it again on the
		// next frame.
		if (canRemove)
		{
			SoundController.instance.StopLoopSound(Sounds.TreadmillRun);
			base.BeginRemove();
			if (smokeObj != null)
			{
				smokeObj.Stop();
				smokeObj.GetComponent<DestroyTimer>().DestroyIn(1f);
			}
			animal.animList.TrackMovement.setTimeScale(1f);
			StopToyAnimation();
			clickCounter = 0;
			equipedTimer = 0f;
		}
	}

	public override void EquipedUpdate()
	{
		equipedTimer += Time.deltaTime;
		if (equipedTimer >= timeInToy)
		{
			if (equipType == EquipType.Auto)
			{
				// Only Auto rides are released by the timer here; Force rides wait for the
				// animation-complete handler.
				canRemove = true;
			}
			BeginRemove();
		}
	}

	private void IncreaseSpeed()
	{
		// The counter is increased before the null check, so a step is counted even when no speed
		// change applies.
		clickCounter++;
		if (animList == null || animList.TrackMovement == null)
		{
			return;
		}
		// With clickLimit 4 at step 2 this is 1.2 / 4 * 2 = 0.6, giving a time scale of 2.1.
		float speedStep = 1.2f / clickLimit * clickCounter;
		// Every step resets the timer, so touching keeps the animal on the treadmill.
		equipedTimer = 0f;
		if (isMaxSpeed)
		{
			RemoveWithForce();
			return;
		}
		switch (clickCounter)
		{
		case 1:
			animal.animList.TrackMovement.setTimeScale(1.5f);
			break;
		case 2:
			animList.TrackMovement.setTimeScale(1.5f + speedStep);
			animal.animList.TrackMovement.setTimeScale(1.5f + speedStep);
			animal.animController.PlayAni(animal.animList.ToungeOut, loop: true);
			break;
		case 3:
			animList.TrackMovement.setTimeScale(2f);
			animController.AddToPlaySequence(animList.RunCrazy, loop: true);
			animal.animList.TrackMovement.setTimeScale(1f);
			animal.animController.PlayAni(animal.animList.GalopRun, loop: true);
			break;
		case 4:
		{
			animal.animController.PlayAni(animal.animList.TongueEyes, loop: true);
			isMaxSpeed = true;
			smokeObj = Object.Instantiate(smoke, base.gameObject.transform);
			Vector3 position = smokeObj.transform.position;
			position.z = 1f;
			position.y += 0.35f;
			smokeObj.transform.position = position;
			break;
		}
		}
	}

	public override void OnTouch(DorvaraTouch _touch)
	{
		base.OnTouch(_touch);
		if (state == ToyState.Equipped)
		{
			if (equipType == EquipType.Auto)
			{
				clickCounter = 0;
				isMaxSpeed = false;
				BeginToyAnimation();
				BeginAnimalAnimation();
				equipedTimer = 0f;
				equipType = EquipType.Force;
			}
			// Pitch uses the counter before IncreaseSpeed adds one: at count 2 the pitch is 1.2.
			float pitchOffset = clickCounter / 10f;
			SoundController.instance.PlaySoundCustomPitch(Sounds.TreadmillTurnOn, 1f + pitchOffset);
			if (treadmillIdle != null)
			{
				treadmillIdle.pitch = 1f + pitchOffset;
			}
			IncreaseSpeed();
		}
	}
}
