/*
 * Lays out a box-shaped stage of floor, back walls and side pieces from a few size settings,
 * measured from the bottom edge of the main orthographic camera's view. Start calls resize, which
 * scales and places each assigned object, sets texture tiling on the shared materials, publishes
 * depth, half-length and side-wall angle to static World fields, and then sizes the four box
 * colliders from the same values. genSideWallMesh builds a stacked quad strip for a slanted side
 * wall.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Foreground : MonoBehaviour {

	public GameObject backWall;
	public GameObject rightBackWall;
	public GameObject leftBackWall;

	public GameObject floor;
	public GameObject leftFloorSide;
	public GameObject rightFloorSide;

	public GameObject bottomCollider;
    public GameObject backCollider;
    public GameObject leftCollider;
	public GameObject rightCollider;

	public float sceneLength = 3f;
	[Range(0.5f,1.5f)]
	public float sceneDepth = 0.5f;

	public float backWallHeight = 0.5f;
	public Vector2 backWallTiling = new Vector2(1,1);
	public Vector2 floorTiling = new Vector2(1,1);

	public Vector2 sideWallTiling = new Vector2(1,1);

	[Range(0.5f, 89.5f)]
	public float sideWallAngle = 10;

	void Start () {
		resize();
	}

	private void resize()
	{ 
		// Takes the z of the view's bottom edge: the camera position moved down its own up axis by
		// orthographicSize.
		float camPosZ = (Camera.main.transform.position + Camera.main.transform.up.normalized * -Camera.main.orthographicSize).z;

		// Worked example: sceneDepth 0.5 and bottom-edge z -5 give actualSceneDepth 1, so the
		// floor is centred at z 0 and, at the 10 units per scale unit that the factors 10 and 5
		// assume, spans from z -5 to the back wall at z 5.
		float actualSceneDepth = sceneDepth + (0 - camPosZ) / 10;
		// Repeats the texture twice per unit of sceneLength, e.g. 3 gives 6; setting
		// sharedMaterial changes it for every renderer using that material.
		floorTiling = new Vector2(sceneLength * 2 , 1);
		backWallTiling = floorTiling;

		if(floor!=null)
		{
			floor.transform.localScale = new Vector3(sceneLength *1.5f, 1, -actualSceneDepth);
			floor.transform.localPosition = new Vector3(0, 0, camPosZ + actualSceneDepth  * 5);
			floor.GetComponent<Renderer>().sharedMaterial.mainTextureScale = floorTiling;
		}

		if(leftFloorSide!=null)
		{
			leftFloorSide.transform.localScale = new Vector3(sceneLength , 1, -actualSceneDepth);
			leftFloorSide.transform.localPosition = new Vector3(sceneLength * 10 , 0, camPosZ + actualSceneDepth  * 5);
		}

		if(rightFloorSide!=null)
		{
			rightFloorSide.transform.localScale = new Vector3(sceneLength , 1, -actualSceneDepth);
			rightFloorSide.transform.localPosition = new Vector3(sceneLength * -10 , 0, camPosZ + actualSceneDepth  * 5);
		}

		if(backWall!=null)
		{
			backWall.transform.localScale = new Vector3(sceneLength * 1.5f, 1, backWallHeight);
			// Its z uses sceneDepth alone, not actualSceneDepth, so the back walls do not move
			// with the camera.
			backWall.transform.localPosition = new Vector3(0, 5 * backWallHeight, sceneDepth * 10);
			backWall.GetComponent<Renderer>().sharedMaterial.mainTextureScale = backWallTiling;
		}
		if(leftBackWall!=null)
		{
			leftBackWall.transform.localScale = new Vector3(sceneLength, 1, backWallHeight);
			leftBackWall.transform.localPosition = new Vector3(sceneLength *-10, 5 * backWallHeight, sceneDepth * 10);
			leftBackWall.GetComponent<Renderer>().sharedMaterial.mainTextureScale = backWallTiling;
		}
		if(rightBackWall!=null)
		{
			rightBackWall.transform.localScale = new Vector3(sceneLength, 1, backWallHeight);
			rightBackWall.transform.localPosition = new Vector3(sceneLength * 10, 5 * backWallHeight, sceneDepth * 10);
			rightBackWall.GetComponent<Renderer>().sharedMaterial.mainTextureScale = backWallTiling;
		}

		// Negative for positive angles: 10 degrees with sceneDepth 0.5 gives tan(-10°) * 5, about
		// -0.88, which widens the colliders below.
		float sideWallOffsetX = Mathf.Tan(-sideWallAngle * Mathf.Deg2Rad) * sceneDepth * 10;

		World.sceneDepth = sceneDepth * 10;
		World.sceneLength = (sceneLength * 10 / 2);
		World.sideWallAngleTan = Mathf.Tan(-sideWallAngle * Mathf.Deg2Rad);
		World.sideWallAngleRads = sideWallAngle * Mathf.Deg2Rad;

		resizeColliders(sideWallOffsetX);
	}

	private void resizeColliders(float sideWallOffsetX)
	{
		float width = 20;

		if(bottomCollider!=null)
		{
			var collider = bottomCollider.GetComponent<BoxCollider>();
			// With sceneLength 3 and offset -0.88 the x size is 30 + 1.76 + 40 = 71.76; a centre
			// at -width/2 puts the top face at y 0.
			collider.size = new Vector3(sceneLength * 10 - sideWallOffsetX * 2 + width*2, width, width);
			collider.center = new Vector3(0, -width/2, 0);
		}
		if(backCollider!=null)
		{
			var collider = backCollider.GetComponent<BoxCollider>();
			collider.size = new Vector3(sceneLength * 10 - sideWallOffsetX * 2 + width * 2, width * 3, width);
			collider.center = new Vector3(0, width/2, sceneDepth * 10 + width/2);
		}
		if(leftCollider!=null)
		{
			var collider = leftCollider.GetComponent<BoxCollider>();
			collider.size = new Vector3(width, width * 3, width * 3);
			// Inner face at x -(sceneLength * 5 - offset), -15.88 with the values above; the right
			// collider mirrors it.
			collider.center = new Vector3(-(sceneLength * 5 - sideWallOffsetX) - width/2, 0, 0);
		}
		if(rightCollider!=null)
		{
			var collider = rightCollider.GetComponent<BoxCollider>();
			collider.size = new Vector3(width, width * 3, width * 3);
			collider.center = new Vector3(sceneLength * 5 - sideWallOffsetX + width/2, 0, 0);
		}
	}

	/// <summary>
	/// Builds stackHeight quads between a front and back point on the x-z plane; even vertices run
	/// up the front edge to frontHeight, odd ones up the back edge to backHeight.
	/// </summary>
	void genSideWallMesh(GameObject wall, float frontHeight, float backHeight, Vector2 backPos, Vector2 frontPos, int stackHeight, bool flip = false)
	{
		Mesh mesh = wall.GetComponent<MeshFilter>().mesh = new Mesh();
		Vector3[] vertices = new Vector3[2 + (stackHeight) * 2];

		vertices[0] = new Vector3(frontPos.x, 0, frontPos.y);
		vertices[1] = new Vector3(backPos.x, 0, backPos.y);

		// Height fraction per level: stackHeight 4 gives 0.25, so the second raised pair sits at
		// half height.
		float heightOff = 1 / (float)(stackHeight);
		for (int i = 0; i < stackHeight; i++)
		{
			vertices[2 + i * 2] = new Vector3(frontPos.x, frontHeight * heightOff * (i + 1), frontPos.y);
			vertices[3 + i * 2] = new Vector3(backPos.x, backHeight * heightOff * (i + 1), backPos.y);
		}
		
		// Vertices go in before triangles because Unity rejects triangle indices past the current
		// vertex count.
		mesh.vertices = vertices;

		int[] tri = new int[stackHeight * 6];
		int lastTriIndex = 0;

		for (int i = 0; i < stackHeight; i++)
		{
			int triStart = i * 6;
			// Each quad joins bottom pair lastTriIndex, +1 with the pair above, +2, +3, as
			// triangles (1,0,2) and (1,2,3); this winding decides the front-facing side.
			tri[triStart+0] = lastTriIndex + 1;
			tri[triStart+1] = lastTriIndex;
			tri[triStart+2] = lastTriIndex + 2;
			tri[triStart+3] = lastTriIndex + 1;
			tri[triStart+4] = lastTriIndex + 2;
			tri[triStart+5] = lastTriIndex + 3;
			lastTriIndex += 2;
		}	

		mesh.triangles = tri;

		Vector2[] uvs = new Vector2[2 + (stackHeight) * 2];
		uvs[0] = new Vector2(0,0);
		uvs[1] = new Vector2(1,0);

		for (int i = 0; i < stackHeight; i++)
		{
			uvs[2 + i * 2] = new Vector2(0, heightOff * (i + 1));
			uvs[3 + i * 2] = new Vector2(1, heightOff * (i + 1));
		}

		if (flip)
		{
			for (int i = 0; i < 2 + (stackHeight) * 2; i += 2)
			{
				var temp = uvs[i];
				uvs[i] = uvs[i + 1];
				uvs[i + 1] = temp;
			}
		}

		mesh.uv = uvs;
		mesh.RecalculateBounds();
	}
}
