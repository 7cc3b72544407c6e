/*
 * Serializable pair of a trophy level and whether it is owned.
 */
using System;

[Serializable]
public class TrophyData
{
	public int level;

	public bool owned;
}
