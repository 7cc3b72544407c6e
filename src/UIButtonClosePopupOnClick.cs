/*
 * Hides the assigned popup, then plays the ButtonExit sound.
 */
using UnityEngine;

public class UIButtonClosePopupOnClick : MonoBehaviour 
{
	public PopupBase popup;

	public void Close()
	{
		popup.Hide();

		SoundController.instance.PlaySound(Sounds.ButtonExit);
	}
}
