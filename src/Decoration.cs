/*
 * Registers with World on start, then destroys itself if its x plus or minus width passes either
 * room bound.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {
	public float width = 4f;
	void Start()
	{
		World.instance.decorations.Add(this);
		Init();
	}

	public void Init()
	{
		if(transform.position.x + width > World.instance.roomWidthRight)
		{
			Destroy(gameObject);
		}
		if(transform.position.x - width < -World.instance.roomWidthLeft)
		{
			Destroy(gameObject);
		}
	}
}
