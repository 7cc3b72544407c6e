/*
 * Popup lifecycle states; Inactive is 0, so a popup defaults to inactive.
 */
using UnityEngine;

public enum PopupState
{
	Inactive,
	BeginShow,
	BeginHide,
	Active,
	CoolDown
}
