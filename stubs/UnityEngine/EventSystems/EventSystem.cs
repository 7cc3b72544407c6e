// Stand-in for Unity's EventSystem with its touch input module: raycasts the one pointer into the UI
// each frame and sends the pointer and drag events, a click on release over the pressed object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private int m_DragThreshold = 10;

        private PointerEventData pointer;

        private readonly List<RaycastResult> results = new List<RaycastResult>();

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }

        // Every active raycaster's hits, the top-most first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster raycaster in EngineLoop.Active<BaseRaycaster>())
            {
                if (raycaster.IsActive())
                {
                    raycaster.Raycast(eventData, raycastResults);
                }
            }
            // Hits are ordered by depth alone, with ties keeping the raycasters' order; Unity's
            // comparer first weighs each hit's camera, the raycaster's priorities and the sorting
            // layer and order, and also distance.
            List<RaycastResult> sorted = raycastResults.OrderByDescending(r => r.depth).ToList();
            raycastResults.Clear();
            raycastResults.AddRange(sorted);
        }

        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            // Only the left mouse button is read, and nothing runs while it is up, so unlike
            // Unity's input modules this stub sends no hover enter or exit events, nothing for the
            // right or middle button and no scroll events.
            bool pressed = Input.GetMouseButtonDown(0);
            bool released = Input.GetMouseButtonUp(0);
            if (!pressed && (pointer == null || (!released && !Input.GetMouseButton(0))))
            {
                return;
            }
            Vector2 position = Input.mousePosition;
            if (pressed)
            {
                pointer = new PointerEventData(this);
                pointer.position = position;
            }
            pointer.delta = position - pointer.position;
            pointer.position = position;

            RaycastAll(pointer, results);
            pointer.pointerCurrentRaycast = results.Count > 0 ? results[0] : new RaycastResult();
            GameObject over = pointer.pointerCurrentRaycast.gameObject;

            if (pressed)
            {
                Press(over);
            }
            if (released)
            {
                Release(over);
                return;
            }
            EnterExit(over);
            Drag();
        }

        private void Press(GameObject over)
        {
            pointer.eligibleForClick = true;
            pointer.delta = Vector2.zero;
            pointer.dragging = false;
            pointer.pressPosition = pointer.position;
            EnterExit(over);
            PointerEventData data = pointer;
            // Unity also sends an initialize-potential-drag event and counts clicks on a press;
            // this stub does neither.
            GameObject press = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(data));
            if (press == null)
            {
                press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            }
            pointer.pointerPress = press;
            pointer.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
        }

        private void Release(GameObject over)
        {
            PointerEventData data = pointer;
            // Unlike Unity, no drop event goes to the object under the pointer on release.
            ExecuteEvents.Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
            {
                ExecuteEvents.Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            }
            if (data.pointerDrag != null && data.dragging)
            {
                ExecuteEvents.Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            }
            data.pointerPress = null;
            data.pointerDrag = null;
            data.dragging = false;
            EnterExit(null);
            pointer = null;
        }

        private void Drag()
        {
            PointerEventData data = pointer;
            if (data.pointerDrag == null || (data.delta.x == 0 && data.delta.y == 0))
            {
                return;
            }
            if (!data.dragging)
            {
                Vector2 moved = data.pressPosition - data.position;
                if (moved.x * moved.x + moved.y * moved.y < (float)pixelDragThreshold * pixelDragThreshold)
                {
                    return;
                }
                ExecuteEvents.Execute<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
                data.dragging = true;
            }
            if (data.pointerPress != data.pointerDrag)
            {
                ExecuteEvents.Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
            ExecuteEvents.Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
        }

        // Exit to the old object and its parents, enter to the new one and its parents, up to the
        // parent they share.
        private void EnterExit(GameObject over)
        {
            PointerEventData data = pointer;
            GameObject old = data.pointerEnter;
            if (old == over)
            {
                return;
            }
            Transform common = CommonRoot(old, over);
            if (old != null)
            {
                for (Transform t = old.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
                }
            }
            data.pointerEnter = over;
            if (over != null)
            {
                for (Transform t = over.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(data));
                }
            }
        }

        private static Transform CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null)
            {
                return null;
            }
            for (Transform t = a.transform; t != null; t = t.parent)
            {
                for (Transform u = b.transform; u != null; u = u.parent)
                {
                    if (t == u)
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
