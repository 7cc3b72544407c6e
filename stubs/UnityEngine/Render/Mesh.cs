// Stand-in for Unity's Mesh, MeshFilter, MeshRenderer, LineRenderer and TextMesh: plain state, only the members src calls.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        public int[] triangles = new int[0];

        public Vector2[] uv = new Vector2[0];

        public Bounds bounds;

        // The box around the vertices, in the mesh's own space.
        public void RecalculateBounds()
        {
            if (vertices == null || vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            var box = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                box.Encapsulate(v);
            }
            bounds = box;
        }

        // Nothing is lit or shaded, so normals and tangents are not kept.
        public void RecalculateNormals()
        {
        }

        public void RecalculateTangents()
        {
        }
    }

    public class MeshFilter : Component
    {
        // The stand-in never copies meshes: mesh and sharedMesh are the same object.
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        // The world box around the MeshFilter's mesh bounds; a point at the position without a mesh.
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter == null || filter.sharedMesh == null)
                {
                    return base.bounds;
                }
                Bounds local = filter.sharedMesh.bounds;
                Vector3 min = local.min;
                Vector3 max = local.max;
                var box = new Bounds(transform.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                    box.Encapsulate(transform.TransformPoint(corner));
                }
                return box;
            }
        }
    }

    public class LineRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
