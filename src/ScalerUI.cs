using UnityEngine;

public class ScalerUI : MonoBehaviour
{
	public RectTransform canvasTransform;
	public RectTransform rectTransform;

	private void Awake()
	{
		base.transform.localScale = Vector3.one * (1f + ((float)canvasTransform.sizeDelta.x - (float)rectTransform.sizeDelta.x) / (float)canvasTransform.sizeDelta.x);
	}

	private void Update()
	{
		base.transform.localScale = Vector3.one * (1f + ((float)canvasTransform.sizeDelta.x - (float)rectTransform.sizeDelta.x) / (float)canvasTransform.sizeDelta.x);
	}
}
