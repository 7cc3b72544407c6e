/*
 * Initialises each matching-scheme list item, in array order, when the popup itself is
 * initialised.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupMatchingScheme : PopupBase
{
	public DisplayMatchingSchemeListItem[] items;

	public override void Init()
	{
		foreach (DisplayMatchingSchemeListItem item in items)
		{
			item.Init();
		}
	}
}
