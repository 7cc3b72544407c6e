using UnityEngine;

/// <summary>
/// Runs a swing pushed by a 2D rigidbody, with the animal pinned to the seat's snap point on every
/// equipped frame. EndEquip gives an initial impulse; touches stored by OnTouch later add impulses
/// 2.5 units below the seat. A swipe pushes along the swipe direction turned by the seat's
/// rotation, and a plain drag pushes by the last frame's finger movement when the finger lifts.
/// Update plays a left or right creak when the trigger detector reports a collider named "left" or
/// "right" and the seat is near upright.
/// </summary>
public class ToySwing : ToyBase
{
	private DorvaraTouch touch;

	public GameObject swingSeat;

	public Rigidbody2D rb;

	public float force;

	private Vector3 lastPos;

	private Vector3 currentPos;

	public CollisionBase triggerEntryDetector;

	private float lastRot;

	private bool forcePlay;

	private Vector2 lastDir;

	public override void OnTouch(DorvaraTouch _touch)
	{
		base.OnTouch(_touch);
		if (animal != null)
		{
			// The touch is kept only while an animal rides, and resetting equipedTimer extends the
			// ride with each touch.
			touch = _touch;
			equipedTimer = 0f;
		}
	}

	public override void EndEquip()
	{
		base.EndEquip();
		Vector2 pushDirection = new Vector2(-1f, 1f);
		// Lowering the centre of mass 2.5 units matches the push point below, so the seat swings
		// like a pendulum.
		rb.centerOfMass = Vector2.down * 2.5f;
		Vector3 pos = swingSeat.transform.position - swingSeat.transform.up * 2.5f;
		rb.AddForceAtPosition(pushDirection * force, pos, ForceMode2D.Impulse);
		lastRot = rb.rotation;
		lastDir = rb.velocity.normalized;
	}

	private void UpdateSound()
	{
		if (triggerEntryDetector.activeCollider == null)
		{
			return;
		}
		// This is the z component of the rotation quaternion, not an angle: for a pure z rotation
		// it is sin(angle/2), so 0.3 is roughly 35 degrees either side of upright.
		float seatTilt = Mathf.Abs(swingSeat.transform.rotation.z);
		if (triggerEntryDetector.activeCollider.name == "left")
		{
			if (seatTilt <= 0.3f)
			{
				SoundController.instance.PlaySound(Sounds.ToySwingLeft, 1f, isSpatial: true, base.transform.position.x, 0f);
			}
		}
		else if (triggerEntryDetector.activeCollider.name == "right" && seatTilt <= 0.3f)
		{
			SoundController.instance.PlaySound(Sounds.ToySwingRight, 1f, isSpatial: true, base.transform.position.x, 0f);
		}
		// Clearing the detector means each entry plays at most one sound.
		triggerEntryDetector.SetCollider(null);
	}

	public override void Update()
	{
		base.Update();
		UpdateSound();
	}

	public override void EquipedUpdate()
	{
		base.EquipedUpdate();
		if (animal != null)
		{
			animal.transform.position = toySnapPosition.position;
			animal.transform.eulerAngles = toySnapPosition.transform.eulerAngles;
		}
		if (touch == null)
		{
			return;
		}
		if (touch.touch.phase == TouchPhase.Ended)
		{
			if (touch.gesture != TouchGesture.Swipe)
			{
				currentPos = touch.pos;
				// lastPos is last frame's position, so this is only the final frame's movement;
				// negating it pushes in the direction the finger moved.
				Vector3 dragDelta = lastPos - currentPos;
				Vector3 pos = swingSeat.transform.position - swingSeat.transform.up * 2.5f;
				rb.AddForceAtPosition(-(dragDelta * force), pos, ForceMode2D.Impulse);
			}
			touch = null;
		}
		else if (touch.gesture == TouchGesture.Swipe)
		{
			float swipeStrength = touch.swipeDistance;
			// Short swipes are raised to a strength of 1.5 so that every swipe gives a noticeable
			// push.
			if (swipeStrength < 1.5f)
			{
				swipeStrength = 1.5f;
			}
			Vector3 swipeForce = swingSeat.transform.rotation * (Vector3)touch.swipeDirection * swipeStrength * force;
			Vector3 pushPos = swingSeat.transform.position - swingSeat.transform.up * 2.5f;
			rb.AddForceAtPosition(-swipeForce, pushPos, ForceMode2D.Impulse);
			touch = null;
		}
		else
		{
			// Ongoing drags only record the position, for use when the touch ends.
			lastPos = touch.pos;
		}
	}
}
