/*
 * Rescales this object every frame by 1 + (canvas width − rect width) / canvas width; a 1000-wide
 * canvas with an 800-wide rect gives 1.2, and equal widths give 1.
 */
using UnityEngine;

public class ScalerUI : MonoBehaviour
{
	public RectTransform canvasTransform;
	public RectTransform rectTransform;

	private void Awake()
	{
		base.transform.localScale = Vector3.one * (1f + (canvasTransform.sizeDelta.x - rectTransform.sizeDelta.x) / canvasTransform.sizeDelta.x);
	}

	private void Update()
	{
		base.transform.localScale = Vector3.one * (1f + (canvasTransform.sizeDelta.x - rectTransform.sizeDelta.x) / canvasTransform.sizeDelta.x);
	}
}
