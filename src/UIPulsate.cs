/*
 * Each frame sets the uniform scale to 1 + amplitude × sin(frequency × time), replacing any other
 * scale.
 */
using UnityEngine;

public class UIPulsate : MonoBehaviour 
{

	public float frequency;
	public float amplitude;

	void Update()
	{
		transform.localScale = Vector3.one*(1+Mathf.Sin(frequency*Time.time)*amplitude);
	}

}
