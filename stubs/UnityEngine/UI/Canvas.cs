// Stand-in for Unity's Canvas and CanvasGroup: plain, only the members src calls.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        private bool m_Interactable = true;

        // Selectables under a group that is not interactable do not react (Selectable.IsInteractable).
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }
}
