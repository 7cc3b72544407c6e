/*
 * Passes drag and scroll events from this element to the postcard controller's main ScrollRect,
 * fetched in Start. A child that receives these events itself then does not stop the list from
 * scrolling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectFix : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
	public ScrollRect mainScroll;

	private void Start()
	{
		mainScroll = PostcardController.instance.scrollRect;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		mainScroll.OnBeginDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		mainScroll.OnDrag(eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		mainScroll.OnEndDrag(eventData);
	}

	public void OnScroll(PointerEventData data)
	{
		mainScroll.OnScroll(data);
	}
}
