// Stand-in for Unity's Graphic and MaskableGraphic: colour, raycast target and the RectTransform.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        // The object's transform, made a RectTransform if it is not one yet.
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = transform as RectTransform;
                if (rect == null)
                {
                    rect = gameObject.AddComponent<RectTransform>();
                }
                return rect;
            }
        }

        // The nearest active and enabled Canvas on this object or a parent.
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null && found.isActiveAndEnabled)
                    {
                        return found;
                    }
                }
                return null;
            }
        }

        public virtual void SetNativeSize()
        {
        }

        // Whether a point in screen pixels lies in the graphic's rect (Screen Space Overlay: the world
        // position is in pixels, the size is sizeDelta times the world scale, placed by the pivot).
        internal bool Contains(Vector2 screenPoint)
        {
            RectTransform rect = rectTransform;
            Vector3 position = rect.position;
            Vector3 scale = rect.lossyScale;
            float width = rect.sizeDelta.x * scale.x;
            float height = rect.sizeDelta.y * scale.y;
            float x0 = position.x - rect.pivot.x * width;
            float y0 = position.y - rect.pivot.y * height;
            return screenPoint.x >= Mathf.Min(x0, x0 + width) && screenPoint.x <= Mathf.Max(x0, x0 + width)
                && screenPoint.y >= Mathf.Min(y0, y0 + height) && screenPoint.y <= Mathf.Max(y0, y0 + height);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
