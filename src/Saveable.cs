/*
 * Sends its world position to World.SavePosition under key about once per second, resetting the
 * timer each time.
 */
using UnityEngine;

public class Saveable : MonoBehaviour
{
	public string key;
	private float timer;

	private void Update()
	{
		this.timer += Time.deltaTime;
		if (this.timer >= 1f)
		{
			this.timer = 0f;
			World.instance.SavePosition(this.key, base.transform.position);
		}
	}
}
