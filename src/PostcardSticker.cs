/*
 * A sticker button in the scroll strip. While a touch is held, it adds up the absolute finger
 * movement on each axis. A tap (both totals under 40) on a locked sticker asks to unlock it with
 * an ad, and a tap on an unlocked sticker places a stamp at the screen centre. A mostly vertical
 * drag (y over 40, x under 40) starts a stamp that follows the finger.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PostcardSticker : MonoBehaviour
{
	public int index;

	public Image img;

	public Button btn;

	public GameObject adLock;

	private float clickTime = 0.2f;

	public DorvaraTouch touch;

	private float maxDiff;

	private float diffX;

	private float diffY;

	private void Start()
	{
		base.gameObject.AddComponent(typeof(BoxCollider2D));
		maxDiff = 40f;
	}

	public void OnTouch(DorvaraTouch _touch)
	{
		// The totals are reset on every new touch so each gesture is judged on its own.
		diffX = 0f;
		diffY = 0f;
		touch = _touch;
	}

	private void Update()
	{
		// While the lock is shown, a tap only requests the unlock and never creates a stamp.
		if (adLock.active)
		{
			if (touch == null)
			{
				return;
			}
			diffX += Mathf.Abs(touch.touch.deltaPosition.x);
			diffY += Mathf.Abs(touch.touch.deltaPosition.y);
			if (touch.touch.phase == TouchPhase.Ended)
			{
				if (diffX < maxDiff && diffY < maxDiff)
				{
					PostcardController.instance.StickerUnlock(index);
					PostcardController.instance.DisableScroll();
				}
				touch = null;
			}
			return;
		}
		if (touch == null)
		{
			return;
		}
		diffX += Mathf.Abs(touch.touch.deltaPosition.x);
		diffY += Mathf.Abs(touch.touch.deltaPosition.y);
		if (touch.touch.phase == TouchPhase.Ended)
		{
			if (diffX < maxDiff && diffY < maxDiff)
			{
				Vector3 pos = new Vector3(Screen.width / 2, Screen.height / 2, -6f);
				PostcardController.instance.CreateStamp(index, pos);
			}
			touch = null;
		}
		else if (diffY > maxDiff && diffX < maxDiff)
		{
			PostcardController.instance.CreateStamp(index, touch);
			touch = null;
		}
	}
}
