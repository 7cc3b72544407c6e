// Stand-in for Unity's UI ScrollRect: dragging moves the content within the view, with inertia.
// Kept simple: the view is this object's rect, the content is anchored at the view's top-left, and
// sizes are sizeDelta; the content moves right-left by up to its extra width, up-down by its extra height.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        private RectTransform m_Content;

        private bool dragging;
        private Vector2 pointerStart;
        private Vector2 contentStart;
        private Vector2 previousPosition;
        private Vector2 m_Velocity;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        // (0, 0) shows the content's bottom-left, (1, 1) its top-right.
        public Vector2 normalizedPosition
        {
            get
            {
                if (m_Content == null)
                {
                    return Vector2.zero;
                }
                Vector2 hidden = Hidden();
                Vector2 position = m_Content.anchoredPosition;
                return new Vector2(hidden.x > 0 ? -position.x / hidden.x : 0f,
                    hidden.y > 0 ? 1f - position.y / hidden.y : 0f);
            }
            set
            {
                if (m_Content == null)
                {
                    return;
                }
                Vector2 hidden = Hidden();
                SetContent(new Vector2(-value.x * hidden.x, (1f - value.y) * hidden.y));
                m_Velocity = Vector2.zero;
            }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            pointerStart = eventData.position;
            contentStart = m_Content.anchoredPosition;
            previousPosition = contentStart;
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            Vector3 scale = transform.lossyScale;
            Vector2 moved = eventData.position - pointerStart;
            // Unity converts both pointer positions into the view's local space through the event
            // camera; this stub only divides the screen move by the lossy scale, ignoring rotation
            // and camera.
            SetContent(contentStart + new Vector2(moved.x / scale.x, moved.y / scale.y));
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }
            Vector2 delta = data.scrollDelta;
            delta.y *= -1;
            SetContent(m_Content.anchoredPosition + delta);
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }
            // Unity's ScrollRect uses unscaled delta time here, so its inertia goes on while the
            // time scale is 0; this stub's halts.
            float deltaTime = Time.deltaTime;
            if (deltaTime <= 0)
            {
                return;
            }
            Vector2 position = m_Content.anchoredPosition;
            if (dragging)
            {
                Vector2 newVelocity = (position - previousPosition) / deltaTime;
                m_Velocity = Vector2.Lerp(m_Velocity, newVelocity, deltaTime * 10);
            }
            else if (m_Velocity != Vector2.zero)
            {
                // Unity's default deceleration rate, 0.135 per second.
                m_Velocity *= (float)System.Math.Pow(0.135, deltaTime);
                if (Mathf.Abs(m_Velocity.x) < 1)
                {
                    m_Velocity.x = 0;
                }
                if (Mathf.Abs(m_Velocity.y) < 1)
                {
                    m_Velocity.y = 0;
                }
                Vector2 target = position + m_Velocity * deltaTime;
                SetContent(target);
                Vector2 reached = m_Content.anchoredPosition;
                if (reached.x != target.x)
                {
                    m_Velocity.x = 0;
                }
                if (reached.y != target.y)
                {
                    m_Velocity.y = 0;
                }
            }
            previousPosition = m_Content.anchoredPosition;
        }

        protected override void OnDisable()
        {
            dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        // How far the content reaches past the view, right and down.
        private Vector2 Hidden()
        {
            RectTransform view = transform as RectTransform;
            Vector2 viewSize = view != null ? view.sizeDelta : Vector2.zero;
            Vector2 size = m_Content.sizeDelta;
            return new Vector2(Mathf.Max(0f, size.x - viewSize.x), Mathf.Max(0f, size.y - viewSize.y));
        }

        private void SetContent(Vector2 position)
        {
            Vector2 hidden = Hidden();
            // Content is always clamped here; Unity's default Elastic movement lets drags and
            // scrolls pass the edge and springs back.
            position.x = Mathf.Clamp(position.x, -hidden.x, 0f);
            position.y = Mathf.Clamp(position.y, 0f, hidden.y);
            m_Content.anchoredPosition = position;
        }
    }
}
