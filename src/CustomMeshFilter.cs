/*
 * Builds a mesh at start from the vertices, triangle indices and UVs set in the inspector, four,
 * six and four by default, which is one quad. It is assigned to meshFilter with bounds, normals
 * and tangents recalculated.
 */
using UnityEngine;

public class CustomMeshFilter : MonoBehaviour
{
	public Vector3[] verts = new Vector3[4];
	public Vector2[] uvs = new Vector2[4];
	public int[] tris = new int[6];
	public MeshFilter meshFilter;

	void Start()
	{
		Mesh m = new Mesh();
		m.vertices = verts;
		m.triangles = tris;
		m.uv = uvs;
		meshFilter.sharedMesh = m;
		meshFilter.sharedMesh.RecalculateBounds();
		meshFilter.sharedMesh.RecalculateNormals();
		meshFilter.sharedMesh.RecalculateTangents();
	}

	void Update()
	{
	}
}
