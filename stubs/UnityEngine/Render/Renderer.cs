// Stand-in for Unity's Renderer: plain, only the members src calls (enabled, materials, bounds, sorting).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        // Draw order among renderers at the same depth; higher is drawn later (on top).
        public int sortingOrder;

        private Material shared;
        private bool instanced;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        // Like Unity, the first read makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared != null ? new Material(shared) : new Material((Shader)null);
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }

        // The world-space box this renderer covers; a renderer with no shape of its own is a point.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
