/*
 * Passes pointer events from a child object up to its parent: down and up set the parent
 * UIAnimatedButton's clicked flag, and a click invokes the parent Button or flips the parent
 * Toggle if either is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIAnimatedButtonEventTrigger : EventTrigger 
{

	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);

		// A parent with both a Button and a Toggle gets both handled, each on its own.
		UnityEngine.UI.Button button = transform.parent.GetComponent<UnityEngine.UI.Button>();

		if(button != null && button.IsInteractable())
			button.onClick.Invoke();

		Toggle toggle = transform.parent.GetComponent<Toggle>();

		if (toggle != null && toggle.IsInteractable())
			toggle.isOn = !toggle.isOn;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);

		transform.parent.GetComponent<UIAnimatedButton>().clicked = true;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		transform.parent.GetComponent<UIAnimatedButton>().clicked = false;
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
	}
}
