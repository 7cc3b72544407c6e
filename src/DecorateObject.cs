/*
 * Drags an object around the room. OnTouch records the starting position and pointer; Update then
 * moves the object by the pointer's world offset, mapping vertical pointer movement to z. The
 * result is clamped to the room width and to z between 0.4 and 2.8, and y is recomputed from z.
 * Dragging ends when the stored touch reaches Ended.
 */
using UnityEngine;
using CalneNor;

public class DecorateObject : MonoBehaviour {
	bool dragging;
	DorvaraTouch touch;
	Vector3 startMousePos;
	Vector3 startPos;
	public Transform originalTransform;

	void Update()
	{
		if(dragging)
		{
			Vector3 mousePos = World.instance.gameCamera.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = mousePos.y;
			mousePos.y = 0;
			Vector3 newPos = startPos + (mousePos -startMousePos);
			newPos.x = Mathf.Clamp(newPos.x, -World.instance.roomWidthLeft, World.instance.roomWidthRight);
			newPos.z = Mathf.Clamp(newPos.z, 0.4f, 2.8f);
			newPos.y = World.instance.GetYFromZ(newPos.z);
			transform.position = newPos;
			if(touch.touch.phase == TouchPhase.Ended)
			{
				dragging = false;
			}
		}
	}

	public void OnTouch(DorvaraTouch _touch)
	{
		dragging = true;
		touch = _touch;
		startPos = transform.position;
		startMousePos = World.instance.gameCamera.ScreenToWorldPoint(Input.mousePosition);
		startMousePos.z = startMousePos.y;
		startMousePos.y = 0f;
	}
}
