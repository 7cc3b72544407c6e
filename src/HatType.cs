/*
 * Six hat choices, Hat1 to Hat6, numbered 0 to 5.
 */
using UnityEngine;

public enum HatType
{
	Hat1,
	Hat2,
	Hat3,
	Hat4,
	Hat5,
	Hat6
}
