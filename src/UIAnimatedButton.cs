/*
 * Adds a curve-driven uniform scale offset to its object, growing while clicked is true and easing
 * back while it is false; Awake picks the curve from the prefab by the curve type.
 */
using UnityEngine;

public class UIAnimatedButton : MonoBehaviour 
{
	public float animationSpeed = 2.0f;
	public float amplitude = 1.0f;

	[HideInInspector]
	public bool clicked = false;

	public GameObject curvesPrefab;

	public AnimationCurves curve;

	public AnimationCurve selectedCurve;

	float animationTime = 0.0f;

	float lastScale = 0.0f;
	float scaleVelocity = 0.0f;
	float scale = 0.0f;


	void Awake ()
	{
		selectedCurve = curvesPrefab.GetComponent<AnimationCurvesPrefab>().GetCurveByType(curve);
	}

	void LateUpdate()
	{
		if (clicked)
			animationTime += Time.deltaTime * animationSpeed;
		else
			animationTime -= Time.deltaTime * animationSpeed;

		animationTime = Mathf.Clamp01(animationTime);

		float val = !clicked ? 1.0f - selectedCurve.Evaluate(1.0f - animationTime) : selectedCurve.Evaluate(animationTime);

		// Removing last frame's offset before adding the new one leaves other scale changes
		// intact, so the object returns to its base size once scale reaches zero.
		transform.localScale -= Vector3.one*lastScale;
		
		float tempScale = val*amplitude;

		scale = Mathf.SmoothDamp(scale, tempScale, ref scaleVelocity, 0.02f);

		transform.localScale  += Vector3.one*scale;

		lastScale = scale;
	}
}
