/*
 * Serializable record of one trash item: its x and z position, a type byte and a coin amount byte,
 * each byte from 0 to 255.
 */
using System;
using UnityEngine;

[Serializable]
public class TrashData
{
	public float x;

	public float z;

	public byte type;

	public byte coinAmount;

	/// <summary>
	/// Runtime link to the spawned object, left out of serialization.
	/// </summary>
	[NonSerialized]
	public GameObject go;

	public TrashData(float x, float z, byte type, byte coinAmount)
	{
		this.x = x;
		this.z = z;
		this.type = type;
		this.coinAmount = coinAmount;
	}
}
