/*
 * Suggests the next pair of animals to combine. TryShowHint takes the first entry in
 * selectedHintData whose result animal does not exist yet and whose two parents both have active
 * skins, and shows it with both parents at 0.3 scale. If no entry fits, TryShowOptionalHint looks
 * for an entry where exactly one parent exists, shows the missing parent as its egg at 0.6 scale,
 * and hides the popup when none is found. Update runs the popup states: BeginShow grows the popup
 * to full size, an optional hint hides itself after activeTime seconds, and after BeginCoolDown no
 * hint shows for coolDownTime seconds, after which TryShowHint runs again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupMatchingHint : PopupBase
{
	public MatchingHintObject hintObject;

	public HintData[] hintData;

	public HintData[] hintDataIAP;

	public HintData[] selectedHintData;

	[HideInInspector]
	private const float animalScale = 0.3f;

	private const float eggScale = 0.6f;

	private float activeTimer;

	private float activeTime = 10f;

	public float coolDownTime = 10f;

	public float coolDownTimer = 10f;

	public PopupType popupType;

	public override void Start()
	{
		// selectedHintData must be set before base.Start and TryShowHint, because every search
		// reads it; only hintData is assigned here.
		selectedHintData = hintData;
		base.Start();
		popupType = PopupType.Hint;
		TryShowHint();
		World.instance.machine.SetMachineIdleAnim();
	}

	public void BeginCoolDown()
	{
		coolDownTimer = 0f;
		state = PopupState.CoolDown;
	}

	public bool CanShowOptionalHint()
	{
		// Only the first entry whose result is still missing is judged, because the loop breaks
		// there whether or not exactly one parent exists.
		if (state == PopupState.CoolDown)
		{
			return false;
		}
		bool result = false;
		foreach (HintData hintData in selectedHintData)
		{
			if (!World.instance.AnimalExists(hintData.result))
			{
				bool animal1Exist = World.instance.AnimalExists(hintData.type1);
				bool animal2Exist = World.instance.AnimalExists(hintData.type2);
				if ((animal1Exist && !animal2Exist) || (!animal1Exist && animal2Exist))
				{
					result = true;
				}
				break;
			}
		}
		return result;
	}

	public void TryShowOptionalHint()
	{
		if (state == PopupState.CoolDown)
		{
			return;
		}
		// An optional hint that is already showing stays up, and its timeout is restarted instead
		// of rebuilding it.
		if (state == PopupState.Active && popupType == PopupType.OptionalHint)
		{
			activeTimer = 0f;
			return;
		}
		// A full hint that is showing or growing takes priority over any optional hint.
		if ((state == PopupState.Active || state == PopupState.BeginShow) && popupType == PopupType.Hint)
		{
			return;
		}
		foreach (HintData hintData in selectedHintData)
		{
			if (!World.instance.AnimalExists(hintData.result))
			{
				bool animal1Exist = World.instance.AnimalExists(hintData.type1);
				bool animal2Exist = World.instance.AnimalExists(hintData.type2);
				if (animal1Exist && !animal2Exist)
				{
					SetHintOptionalObjectVisuals(hintData, animal1Exist, animal2Exist);
					return;
				}
				if (!animal1Exist && animal2Exist)
				{
					SetHintOptionalObjectVisuals(hintData, animal1Exist, animal2Exist);
					return;
				}
			}
		}
		Hide();
	}

	public void SetHintOptionalObjectVisuals(HintData _data, bool _animal1Exist, bool _animal2Exist)
	{
		popupType = PopupType.OptionalHint;
		hintObject.animal1.sprite = _data.animal1Visual;
		hintObject.animal2.sprite = _data.animal2Visual;
		hintObject.animal1.transform.localScale = new Vector3(animalScale, animalScale, animalScale);
		hintObject.animal2.transform.localScale = new Vector3(animalScale, animalScale, animalScale);
		hintObject.result.sprite = _data.resultVisual;
		// An absent parent is shown as its egg at the larger scale. With type1 present and type2
		// absent, the left slot shows animal1Visual at 0.3 and the right slot shows
		// animal2EggVisual at 0.6.
		if (!_animal1Exist)
		{
			hintObject.animal1.transform.localScale = new Vector3(eggScale, eggScale, eggScale);
			hintObject.animal1.sprite = _data.animal1EggVisual;
		}
		if (!_animal2Exist)
		{
			hintObject.animal2.transform.localScale = new Vector3(eggScale, eggScale, eggScale);
			hintObject.animal2.sprite = _data.animal2EggVisual;
		}
		Show();
	}

	public bool CanMatch()
	{
		bool result = false;
		foreach (HintData hintData in selectedHintData)
		{
			if (!World.instance.AnimalExists(hintData.result) && World.instance.IsSkinActive(hintData.type1.ToString()) && World.instance.IsSkinActive(hintData.type2.ToString()))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	public bool CanMatchOptional()
	{
		bool result = false;
		foreach (HintData hintData in selectedHintData)
		{
			if (!World.instance.AnimalExists(hintData.result) && (World.instance.IsSkinActive(hintData.type1.ToString()) || World.instance.IsSkinActive(hintData.type2.ToString())))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	public void TryShowHint()
	{
		// Returns during cool-down and while a popup is showing or growing, with one exception: an
		// active optional hint when a full match has become possible. In that case the full hint
		// replaces it.
		if (state == PopupState.CoolDown || ((!CanMatch() || state != PopupState.Active || popupType != PopupType.OptionalHint) && (state == PopupState.Active || state == PopupState.BeginShow)))
		{
			return;
		}
		foreach (HintData hintData in selectedHintData)
		{
			if (!World.instance.AnimalExists(hintData.result) && World.instance.IsSkinActive(hintData.type1.ToString()) && World.instance.IsSkinActive(hintData.type2.ToString()))
			{
				SetHintObjectVisuals(hintData);
				return;
			}
		}
		// Falls back to a one-parent hint, which also hides the popup when nothing fits.
		TryShowOptionalHint();
	}

	public void SetHintObjectVisuals(HintData _data)
	{
		popupType = PopupType.Hint;
		hintObject.animal1.transform.localScale = new Vector3(animalScale, animalScale, animalScale);
		hintObject.animal2.transform.localScale = new Vector3(animalScale, animalScale, animalScale);
		hintObject.animal1.sprite = _data.animal1Visual;
		hintObject.animal2.sprite = _data.animal2Visual;
		hintObject.result.sprite = _data.resultVisual;
		Show();
	}

	public override void Hide()
	{
		// Reset so that the next optional hint counts its timeout from zero.
		activeTimer = 0f;
		base.Hide();
	}

	public override void Update()
	{
		switch (state)
		{
		case PopupState.CoolDown:
			coolDownTimer += Time.deltaTime;
			// With coolDownTime 10, the popup stays hidden for ten seconds after BeginCoolDown. It
			// then becomes Inactive, so TryShowHint's guard lets it through.
			if (coolDownTimer >= coolDownTime)
			{
				state = PopupState.Inactive;
				TryShowHint();
			}
			break;
		case PopupState.BeginShow:
			scale = Mathf.SmoothDamp(scale, 1f, ref velocity, smoothTime);
			base.transform.localScale = Vector3.one * scale;
			// SmoothDamp only approaches 1, so this threshold snaps the scale to exactly one and
			// ends the grow animation.
			if (scale >= 0.99f)
			{
				base.transform.localScale = Vector3.one;
				state = PopupState.Active;
			}
			break;
		case PopupState.Active:
			// Only optional hints time out; a full hint stays until it is hidden some other way.
			if (popupType == PopupType.OptionalHint)
			{
				activeTimer += Time.deltaTime;
				if (activeTimer >= activeTime)
				{
					Hide();
				}
			}
			break;
		case PopupState.BeginHide:
			scale = Mathf.SmoothDamp(scale, 0f, ref velocity, smoothTime);
			base.transform.localScale = Vector3.one * scale;
			if (scale <= 0.01f)
			{
				state = PopupState.Inactive;
			}
			break;
		}
	}
}
