/*
 * Scales an object by its depth so farther objects look smaller, and can shift each instance to
 * its own z.
 */
using UnityEngine;

public class ScaleByZ : MonoBehaviour
{
	public float scaleMultiplier = 1f;
	public static int offs;
	public bool incrementOffset;

	private void Awake()
	{
		Scale();
	}

	private void Start()
	{
		if (incrementOffset)
		{
			// offs is static and shared, so the n-th instance with incrementOffset moves by n ×
			// 0.0001 in local z, which separates objects at equal depth.
			base.transform.localPosition += Vector3.forward * (0.0001f * offs);
			offs++;
		}
	}

	private float ScaleAtZ(float z)
	{
		float x = 5f;
		// Scale falls linearly with z: z 0 gives 1, z 5 gives 0.75 and z 20 gives 0.
		return 1f - z / x / 4f;
	}

	private void Update()
	{
		Scale();
	}

	private void Scale()
	{
		base.transform.localScale = Vector3.one * scaleMultiplier * ScaleAtZ(base.transform.position.z);
	}
}
