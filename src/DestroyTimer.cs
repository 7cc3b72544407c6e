/*
 * Destroys its GameObject _seconds after DestroyIn is called; until then it does nothing.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {
	float time;
	float timer;
	bool begin = false;

	public void DestroyIn(float _seconds)
	{
		time = _seconds;
		begin = true;
	}

	void Update()
	{
		if(begin)
		{
			timer += Time.deltaTime;
			if(timer >= time)
			{
				Destroy(gameObject);
			}
		}
	}
}
