/*
 * Enlarges an object by up to 10% through ScaleByZ while something hovers over it. Hovering holds
 * while a World animal is being dragged over this object's 2D collider and canHover allows it, or
 * while a stored touch hover lasts until that touch ends. animationTime then moves toward 1 or 0
 * at four units per second, is eased through World's first animation curve and is smoothed.
 */
using UnityEngine;

public class HoverFeedback : MonoBehaviour {

	private float animationTime;
	private float smoothScale;
	private float scaleVelocity;

	public bool hovering;

	public ScaleByZ scaleByZ;
	float startZScale;

	public bool hoveringTouch;
	public DorvaraTouch hoverTouch;

	public bool canHover;

	void Awake ()
	{
		startZScale = scaleByZ.scaleMultiplier;
		canHover = true;
	}

	void Update () {

		if (hoveringTouch)
		{
			if (hoverTouch.touch.phase == TouchPhase.Ended)
			{
				hovering = false;
				hoveringTouch = false;
			}
		}

		if (World.instance.isDraggingAnimal && World.instance.draggingAnimal != null)
        {
			Vector3 pos = World.instance.draggingAnimal.transform.position;
			int id = gameObject.GetInstanceID();

			// A 0.5-unit box at the dragged animal; comparing instance IDs matches only a collider
			// on this same GameObject.
			var collidersInRadius = Physics2D.OverlapBoxAll(pos, Vector3.one * 0.5f, 0);
			hovering = false;

			foreach (Collider2D collider in collidersInRadius)
			{
				if (collider.gameObject.GetInstanceID() == id)
				{
					hovering = true;
					// canHover overrides the match, so a blocked object stays unhovered even when
					// found.
					hovering = canHover;
					break;
				}
			}
		}
		else if (!hoveringTouch)
        {
			hovering = false;
		}

        if (hovering)
        {
			animationTime += Time.deltaTime * 4;
		}
		else
		{
			animationTime -= Time.deltaTime * 4;
		}
		animationTime = Mathf.Clamp01(animationTime);

        // On the way out the curve is read mirrored, so shrinking follows the growth curve in
        // reverse.
        float linear = hovering ? World.instance.animationCurves[0].Evaluate(animationTime) : (1 - World.instance.animationCurves[0].Evaluate(1 - animationTime));
		smoothScale = Mathf.SmoothDamp(smoothScale, linear, ref scaleVelocity, 0.02f);

		scaleByZ.scaleMultiplier = startZScale * (1 + smoothScale * 0.1f);
	}
}
