// Stand-in for Unity's GraphicRaycaster: hit-tests its Canvas's graphics under the pointer, top-most first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        // The active, enabled raycast targets of this object's Canvas that contain eventData.position
        // (screen pixels); later in the hierarchy is drawn on top, so it comes first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isActiveAndEnabled)
            {
                return;
            }
            Graphic[] graphics = canvas.GetComponentsInChildren<Graphic>();
            for (int depth = graphics.Length - 1; depth >= 0; depth--)
            {
                Graphic graphic = graphics[depth];
                if (!graphic.IsActive() || !graphic.raycastTarget || graphic.canvas != canvas)
                {
                    continue;
                }
                if (!graphic.Contains(eventData.position))
                {
                    continue;
                }
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = graphic.gameObject,
                    module = this,
                    depth = depth
                });
            }
        }
    }
}
