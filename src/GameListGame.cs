/*
 * Controls one entry of a game list, switching between a playable state that shows the animal and
 * a locked state that shows the egg. Disable and Enable toggle interactivity on the animal, play
 * and background groups, swap which of the animal and egg objects is active, and show a separate
 * click handler only while locked. OnClickInactive gives that locked click its scale and colour
 * feedback and a sound.
 */
using UnityEngine;

public class GameListGame : MonoBehaviour {

	public Sprite animalImage;
	public Sprite animalEggImage;

	public Sprite animalImageIAP;
	public Sprite animalEggImageIAP;

	public CanvasGroup animal;
	public CanvasGroup animalEgg;
	public CanvasGroup play;
	public CanvasGroup background;

	public LerpScale inactiveScaleFeedback;
	public LerpColor inactiveColorFeedback;
	public CanvasGroup inactiveClickHandler;

	void Start () {
		
	}

    public void OnClickInactive()
    {
		// Either feedback may be unassigned; the sound plays in every case.
		if (inactiveScaleFeedback != null)
		{
			inactiveScaleFeedback.StartLerp();
		}
		if (inactiveColorFeedback != null)
		{
			inactiveColorFeedback.StartLerp();
		}
		SoundController.instance.PlaySound(Sounds.NotEnough);
	}

	public void Disable()
	{
        animal.interactable = false;
        play.interactable = false;
        background.interactable = false;

		animalEgg.gameObject.SetActive(true);
		animalEgg.interactable = false;
		animal.gameObject.SetActive(false);

		inactiveClickHandler.interactable = true;
		inactiveClickHandler.gameObject.SetActive(true);
	}

	public void Enable()
	{
		animal.interactable = true;
		play.interactable = true;
		background.interactable = true;

		animalEgg.gameObject.SetActive(false);
		// The egg stays non-interactable in both states.
		animalEgg.interactable = false;
		animal.gameObject.SetActive(true);

		inactiveClickHandler.interactable = false;
		inactiveClickHandler.gameObject.SetActive(false);
	}
}
