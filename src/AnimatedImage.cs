/*
 * On start, begins each object's LerpScale and LerpColor animations, each after its own random
 * delay in [0, 1).
 */
using UnityEngine;

public class AnimatedImage : MonoBehaviour
{
	public RectTransform[] objList;

	public RectTransform bounds;

	private float minDelay;
	private float maxDelay = 1f;

	void Start()
	{
		foreach (RectTransform rt in objList)
		{
			rt.GetComponent<LerpScale>().StartLerp(Random.Range(minDelay, maxDelay));
			rt.GetComponent<LerpColor>().StartLerp(Random.Range(minDelay, maxDelay));
		}
	}

}
