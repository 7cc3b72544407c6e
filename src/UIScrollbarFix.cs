/*
 * Each frame drives the scroll rect from the scrollbar: vertical position is the value minus half
 * the handle size, and horizontal position is zero.
 */
using UnityEngine;

public class UIScrollbarFix : MonoBehaviour 
{
	public UnityEngine.UI.ScrollRect scrollRect;
	public UnityEngine.UI.Scrollbar scrollbar;

	void Update () 
	{
		scrollRect.normalizedPosition = new Vector2(0.0f, scrollbar.value - scrollbar.size/2);
	}
}
