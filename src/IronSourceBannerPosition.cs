/*
 * Banner positions start at TOP = 1 and BOTTOM = 2, so the default value 0 has no name.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM
}
