/*
 * Draws the tap target under each animal in the sequence minigame, shown only while
 * SequenceController waits for input.
 */
using UnityEngine;

public class SequenceButton : MonoBehaviour
{
	public Transform animal;
	public int index;
	public SpriteRenderer rend;
	public SpriteRenderer pressedRend;
	public bool isAnimal;

	private void Update()
	{
		if (!isAnimal)
		{
			transform.position = new Vector3(animal.position.x, -1.5f, 0f);
			rend.enabled = SequenceController.instance.state == SequenceState.WaitingForInput;
			// The pulse turns at 180 degrees per second, so the scale swings between 0.8 and 1.2
			// every two seconds.
			transform.localScale = Vector3.one * (1f + Mathf.Sin(Time.time * 90f * Mathf.Deg2Rad * 2f) * 0.2f);
			pressedRend.enabled = (rend.enabled && SequenceController.instance.pressedIndex == index);
		}
	}
}
