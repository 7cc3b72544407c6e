/*
 * Serializable record of a placed gift: its x and z ground position, its type and coin amount as
 * bytes, and a gift index. The scene object field is excluded from serialization, so after loading
 * it is null until assigned; GiftList wraps the records so the set serializes as one object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GiftData{

	public float x;
	public float z;

	public byte type;

	public byte coinAmount;

	public byte giftIndex;

	[System.NonSerialized]
	public GameObject go;

	public GiftData(float x, float z, byte type, byte coinAmount, byte giftIndex)
	{
		this.x = x;
		this.z = z;

		this.type = type;

		this.coinAmount = coinAmount;
		this.giftIndex = giftIndex;
	}
}

[System.Serializable]
public class GiftList{

	public List<GiftData> list = new List<GiftData>();

}
