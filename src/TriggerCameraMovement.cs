/*
 * Clicks on this object's collider have no effect, because OnMouseDown is empty.
 */
using UnityEngine;

public class TriggerCameraMovement : MonoBehaviour
{
	private void OnMouseDown()
	{
	}
}
