/*
 * Writes the frame rate, 1 / Time.deltaTime with two decimals, to a UI text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {

	public Text text;

	void Update () {
		text.text = (1 / Time.deltaTime).ToString("0.00");
	}
}
