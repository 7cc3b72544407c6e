/*
 * A sticker placed on the hat. While it holds a touch, Update moves it with the finger at its
 * forceZ depth. When the touch ends, the stamp is removed from the controller's list and destroyed
 * unless it overlaps another collider, such as the hat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PostcardStamp : MonoBehaviour
{
	public int touchId;

	public State state;

	private Vector3 touchOffset;

	public DorvaraTouch touch;

	public float forceZ;

	public PolygonCollider2D myCollider;

	public void ApplyStamp()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void OnTouch(DorvaraTouch _touch)
	{
		state = State.DRAG;
		touch = _touch;
		// The offset between the stamp and the finger keeps the grabbed point under the finger. z
		// is dropped so that depth comes only from forceZ.
		touchOffset = base.transform.position - PostcardController.instance.gameCam.ScreenToWorldPoint(_touch.screenPos);
		touchOffset.z = 0f;
		PostcardController.instance.SortStamps(this);
	}

	private bool IsOnHat()
	{
		bool result = false;
		// The stamp's own collider is disabled during the test so OverlapBox cannot find the stamp
		// itself; any other 2D collider inside the box counts.
		myCollider.enabled = false;
		Vector2 size = new Vector2(myCollider.bounds.size.x, myCollider.bounds.size.y);
		if (Physics2D.OverlapBox(new Vector2(base.transform.position.x, base.transform.position.y), size, 0f) != null)
		{
			result = true;
		}
		myCollider.enabled = true;
		return result;
	}

	private void Update()
	{
		if (touch == null)
		{
			return;
		}
		Vector3 touchPos = PostcardController.instance.gameCam.ScreenToWorldPoint(touch.screenPos);
		touchPos.z = forceZ;
		base.transform.position = touchPos + touchOffset;
		if (touch.touch.phase == TouchPhase.Ended)
		{
			if (!IsOnHat())
			{
				PostcardController.instance.activeStickers.Remove(this);
				SoundController.instance.PlaySound(Sounds.DecorateRemoveItem);
				UnityEngine.Object.Destroy(base.gameObject);
			}
			// Releasing the touch ends the drag, so a stamp left on the hat stays where it was
			// dropped.
			touch = null;
		}
	}
}
