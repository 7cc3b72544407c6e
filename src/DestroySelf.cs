/*
 * Destroys its GameObject once timer seconds have counted down.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
	public float timer = 1f;

	void Update () {
		timer -= Time.deltaTime;
		if(timer <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
