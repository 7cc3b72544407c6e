// Stand-in for Unity's Camera (core part): orthographic projection between screen and world.
namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;

        public float orthographicSize { get; set; } = 5f;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public int cullingMask { get; set; } = -1;

        public float depth { get; set; }

        /// <summary>
        /// Read-only and taken from the full screen; Unity's aspect can also be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineLoop.Active<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Both conversions use orthographic math even when orthographic is false, where Unity
        /// would project through a perspective frustum.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographicSize;
            float w = h * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float h = orthographicSize;
            float w = h * aspect;
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            return new Vector3((local.x / w + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
