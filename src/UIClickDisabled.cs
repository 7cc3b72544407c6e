/*
 * Plays the NotEnough sound for clicks on this object while its CanvasGroup is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickDisabled : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick (PointerEventData eventData)
	{
		if(!GetComponent<CanvasGroup>().interactable)
			SoundController.instance.PlaySound(Sounds.NotEnough);
	}
}
