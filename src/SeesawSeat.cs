/*
 * Links a seesaw seat to its ToySeesaw, its seat index and its 2D collider.
 */
using UnityEngine;

public class SeesawSeat : MonoBehaviour
{
	public ToySeesaw seesaw;
	public int index;
	public BoxCollider2D myCollider;

	public void SnapAnimal(AnimalBehaviour animal)
	{
	}

	private void Update()
	{
	}

	public void OnTouch(DorvaraTouch touch)
	{
	}
}
