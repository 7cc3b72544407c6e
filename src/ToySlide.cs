/*
 * Runs a slide toy on which the animal, after equipping, either slides down or rolls, decided by a
 * coin flip, using 2D physics. BeginEquip parents the animal to the slide, so its local height
 * measures progress along the slide. While sliding below slideStart, EquipedUpdate damps the
 * animal's rotation back toward upright. Removal is deferred: BeginRemove only raises a flag, and
 * the next EquipedUpdate calls EndRemove directly.
 */
using UnityEngine;

public class ToySlide : ToyBase
{
	private bool slide;

	public float rotSmoothTime = 0.25f;

	private float rotVel;

	public float slideStart = 1.9f;

	private bool remove;

	public override void Awake()
	{
		base.Awake();
	}

	public override void EndRemove()
	{
		base.EndRemove();
	}

	public override void BeginRemove()
	{
		remove = true;
	}

	public override void BeginEquip(GameObject obj)
	{
		base.BeginEquip(obj);
		// Keeping the world position while parenting makes localPosition.y relative to the slide,
		// which EquipedUpdate compares with slideStart.
		animalGameObject.transform.SetParent(base.transform, worldPositionStays: true);
	}

	public override void OnTouch(DorvaraTouch _touch)
	{
		base.OnTouch(_touch);
	}

	public override void EndEquip()
	{
		base.EndEquip();
		// The integer Random.Range(0, 2) returns 0 or 1, so sliding and rolling are each chosen
		// half the time.
		slide = Random.Range(0, 2) == 0;
		animalGameObject.GetComponent<AnimalBehaviour>().Toggle2DPhysics(enable: true, slide);
		if (slide)
		{
			SoundController.instance.PlaySound(Sounds.SlideDown, 0.7f, isSpatial: true, base.transform.position.x, 1f);
		}
		else
		{
			SoundController.instance.PlaySound(Sounds.ToySlideRoll, 0.7f, isSpatial: true, base.transform.position.x, 0f);
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void EquipedUpdate()
	{
		if (remove)
		{
			remove = false;
			EndRemove();
		}
		else if (slide && animal.rb2d != null && animal.transform.localPosition.y < slideStart)
		{
			// Zeroing angular velocity before damping stops physics from spinning the body against
			// the smoothing.
			animal.rb2d.angularVelocity = 0f;
			animal.rb2d.rotation = Mathf.SmoothDampAngle(animal.rb2d.rotation, 0f, ref rotVel, rotSmoothTime);
		}
	}
}
