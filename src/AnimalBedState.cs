/*
 * Bed equip lifecycle from Empty through Equipping, Equipped and Removing to Removed; Empty is the
 * default.
 */
using UnityEngine;

public enum AnimalBedState
{
	Empty,
	Equipping,
	Equipped,
	Removing,
	Removed
}
