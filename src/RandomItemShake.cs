/*
 * Draws attention to one UI item at a time by swaying it sideways. Start records every item's rest
 * position, then Update moves the chosen item's x along a sine wave. When the random timer runs
 * out, StartShake puts that item back and picks another item and duration. The effect is switched
 * off while World reports unlockAll.
 */
using UnityEngine;

public class RandomItemShake : MonoBehaviour
{
	public float speed = 1f;
	public float amount = 1f;
	public float minTime = 2f;
	public float maxTime = 4f;
	public float shakeTime;
	public float shakeTimer;
	public int itemIndex;
	public RectTransform[] objList;
	public Vector3[] beginPos;

	private void Start()
	{
		if (World.instance.unlockAll)
		{
			enabled = false;
			return;
		}

		beginPos = new Vector3[objList.Length];
		int index = 0;
		foreach (RectTransform rectTransform in objList)
		{
			beginPos[index] = rectTransform.localPosition;
			index++;
		}
		this.StartShake();
	}

	private void StartShake()
	{
		// This must run before itemIndex changes, or the old item would stay at its offset.
		objList[itemIndex].localPosition = beginPos[itemIndex];
		shakeTimer = 0f;
		shakeTime = Random.Range(minTime, maxTime);
		// The integer Random.Range excludes the upper bound, so the index stays inside objList.
		itemIndex = Random.Range(0, objList.Length);
	}

	private void Update()
	{
		if (!World.instance.unlockAll)
		{
			shakeTimer += Time.deltaTime;
			if (shakeTimer >= shakeTime)
			{
				this.StartShake();
			}
			Vector3 localPosition = objList[itemIndex].localPosition;
			localPosition.x = beginPos[itemIndex].x + Mathf.Sin(Time.time * speed) * amount;
			objList[itemIndex].localPosition = localPosition;
		}
	}
}
