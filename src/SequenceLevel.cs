/*
 * Per-level settings: animals in play, jumps per sequence, and coins for a correct round.
 */
using UnityEngine;

[System.Serializable()]
public class SequenceLevel
{
	public int animalCount;
	public int jumpCount;
	public int coins;
}
