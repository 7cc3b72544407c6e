// Stand-in for Unity's RaycastResult: what a raycaster hit under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public int depth;
    }
}
