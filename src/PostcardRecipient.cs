/*
 * Shows a pet as a postcard recipient at 0.7 scale, and switches to its adult sprite at native
 * size only when the world reports that animal as an adult.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PostcardRecipient : MonoBehaviour
{
	public Image img;

	public Sprite spriteAdult;

	public string animalName;

	public AnimalTypes type;

	private void Start()
	{
		AnimalLifeTypes animalLifeType = World.instance.GetAnimalLifeType(animalName);
		base.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		if (animalLifeType != AnimalLifeTypes.Null && animalLifeType == AnimalLifeTypes.Adult)
		{
			img.sprite = spriteAdult;
			img.SetNativeSize();
		}
	}
}
