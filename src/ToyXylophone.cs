using System.Collections.Generic;
using UnityEngine;

public class ToyXylophone : ToyBase
{
	public FakeAnimal fakeAnimal;

	public Camera gameCamera;

	public InstrumentNote[] notes;

	public Touchable touchable;

	public Collideable collideable;

	public GameObject hat;

	private List<DorvaraTouch> touchList;

	private void Start()
	{
		fakeAnimal.transform.position = toySnapPosition.position;
		fakeAnimal.gameObject.SetActive(value: false);
		touchList = new List<DorvaraTouch>();
	}

	public override void EndEquip()
	{
		base.EndEquip();
		if (equipType == EquipType.Force)
		{
			SetFakeAnimalActive(_active: true);
			TryShowHat();
		}
		// The collider object is disabled after every equip, in both Auto and Force modes.
		collideable.gameObject.SetActive(value: false);
	}

	public void TryShowHat()
	{
		if (animal.hatMaterial != null)
		{
			hat.GetComponentInChildren<MeshRenderer>().sharedMaterial = animal.hatMaterial;
			hat.SetActive(value: true);
		}
		else
		{
			DisableHat();
		}
	}

	public void DisableHat()
	{
		hat.SetActive(value: false);
	}

	private void SetFakeAnimalActive(bool _active)
	{
		animal.gameObject.SetActive(!_active);
		fakeAnimal.gameObject.SetActive(_active);
		collideable.gameObject.SetActive(!_active);
		if (_active)
		{
			fakeAnimal.ActivateWithData(animal);
		}
	}

	public override void BeginRemove()
	{
		base.BeginRemove();
		SetFakeAnimalActive(_active: false);
		DisableHat();
	}

	public override void OnTouch(DorvaraTouch _touch)
	{
		if (animal == null)
		{
			base.OnTouch(_touch);
			return;
		}
		base.OnTouch(_touch);
		if (equipType == EquipType.Auto)
		{
			equipType = EquipType.Force;
			EndEquip();
		}
		if (state != ToyState.Equipped)
		{
			return;
		}
		Collider2D coll;
		if (raycast(_touch.touch.position, out coll, fakeAnimal.myCollider))
		{
			if (coll == fakeAnimal.myCollider)
			{
				fakeAnimal.OnTouch(_touch);
			}
		}
		else
		{
			touchList.Add(_touch);
		}
		// Any touch on an equipped xylophone extends the ride.
		equipedTimer = 0f;
	}

	private void ClearOther(InstrumentNote _note, DorvaraTouch _touch)
	{
		foreach (InstrumentNote note in notes)
		{
			if (note != _note && note.touch != null && note.touch == _touch)
			{
				note.ClearTouch();
			}
		}
	}

	private void ClearSpecificTouch(DorvaraTouch _touch)
	{
		foreach (InstrumentNote note in notes)
		{
			if (note.touch != null && note.touch == _touch)
			{
				note.ClearTouch();
			}
		}
	}

	private void UpdateTouch()
	{
		foreach (DorvaraTouch touch in touchList)
		{
			foreach (InstrumentNote note in notes)
			{
				if (touch.touch.phase == TouchPhase.Ended)
				{
					continue;
				}
				if (raycast(touch.touch.position, out var coll, note.myCollider))
				{
					// Both branches take the note when the touch is not already holding it, and
					// ClearOther releases any other note it held, so a finger sliding across the
					// keys holds one note at a time.
					if (note.touch == null)
					{
						fakeAnimal.isInteracting = true;
						fakeAnimal.PlayAnimation();
						note.SetTouch(touch);
						equipedTimer = 0f;
						ClearOther(note, touch);
					}
					else if (note.touch != touch)
					{
						fakeAnimal.isInteracting = true;
						fakeAnimal.PlayAnimation();
						note.SetTouch(touch);
						equipedTimer = 0f;
						ClearOther(note, touch);
					}
				}
				else if (!IsTouchOnInstrument(touch.touch.position) && note.touch == touch)
				{
					note.ClearTouch();
				}
			}
		}
	}

	public bool IsTouchOnInstrument(Vector3 pos)
	{
		bool result = false;
		foreach (Collider2D hit in Physics2D.OverlapPointAll(gameCamera.ScreenToWorldPoint(pos)))
		{
			foreach (InstrumentNote note in notes)
			{
				if (hit == note.myCollider)
				{
					result = true;
					// This break only leaves the note loop; the outer loop keeps going, which does
					// not change a result already set to true.
					break;
				}
			}
		}
		return result;
	}

	public bool raycast(Vector3 pos, out Collider2D coll, Collider2D _colliderToFind)
	{
		// The screen point becomes a world point through gameCamera, so the hit test depends on
		// that camera being set.
		Vector3 worldPos = gameCamera.ScreenToWorldPoint(pos);
		coll = null;
		foreach (Collider2D hit in Physics2D.OverlapPointAll(worldPos))
		{
			if (hit == _colliderToFind)
			{
				coll = hit;
				break;
			}
		}
		return coll != null;
	}

	public override void Update()
	{
		base.Update();
		if (state != ToyState.Equipped)
		{
			return;
		}
		UpdateTouch();
		// Ended touches are collected first and removed afterwards, because a list cannot be
		// changed while a foreach runs over it.
		List<DorvaraTouch> endedTouches = new List<DorvaraTouch>();
		foreach (DorvaraTouch touch in touchList)
		{
			if (touch != null && touch.touch.phase == TouchPhase.Ended)
			{
				endedTouches.Add(touch);
			}
		}
		foreach (DorvaraTouch item in endedTouches)
		{
			touchList.Remove(item);
		}
	}
}
