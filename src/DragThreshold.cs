/*
 * Scales the EventSystem drag threshold with screen density. With the defaults of 100 reference
 * DPI and 8 pixels, a 320 DPI screen gets round(3.2 × 8) = 26 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThreshold : MonoBehaviour
{
	public EventSystem eventSystem;
	public int referenceDPI = 100;
	public float referencePixelDrag = 8f;

	void Awake()
	{
		UpdatePixelDrag(Screen.dpi);
	}
	public void UpdatePixelDrag(float screenDpi)
	{
		eventSystem.pixelDragThreshold = Mathf.RoundToInt(screenDpi / (float)referenceDPI * referencePixelDrag);
	}
}
