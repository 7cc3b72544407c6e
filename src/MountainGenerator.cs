/*
 * Builds an endless slope for the mountain mini-game from a fixed ring of chunkCount mesh chunks,
 * each with an EdgeCollider2D, filled with a randomly turning line. pos is the end of the line
 * generated so far. When the player nears that end, FixedUpdate rebuilds the oldest chunk at the
 * front. It then shifts every chunk, the player and pos back by one chunk length, which keeps
 * coordinates small while score carries the distance removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MountainGenerator : MonoBehaviour
{
    #region Properties
    public static MountainGenerator instance;

    public Material matMountain;
    public Transform tPlayer;
    public PlayerController player;

    /// <summary>
    /// Heading in degrees, applied to straight up; -45 points up and to the right, and positive
    /// angles turn counter-clockwise.
    /// </summary>
    float angle = -45;
    public float vertSize = 0.2f;
    public float turnSpeed = 1f;
    public int resolution = 1024;
    public int chunkCount = 4;
    
    Mesh[] meshes;
    Vector2[][] points;
    public Vector2 pos;
    public int score;

    public Vector2 angleLimit;
    int turnLength;
    public int turnMinLength;
    public int turnMaxLength;

    GameObject[] chunks;
    int chunkIndex;

    public Text textScore;
    #endregion

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // The shown score adds the player's x to the distance already shifted away, so it keeps
        // rising across shifts.
        textScore.text = (Mathf.FloorToInt(player.bodyTransform.position.x) + score).ToString();
    }

    void FixedUpdate()
    {
        // Fires when the player is within three chunk lengths of the line's end; for example, 0.2
        // × 1024 × 3 = 614.4 units.
        if (tPlayer.position.x + vertSize * resolution * 3 > pos.x)
        {
            GenerateChunk();
            RepositionChunks();
        }
    }

    void RepositionChunks()
    {   
        // One chunk length is taken as resolution steps of vertSize, for example 204.8 units,
        // which adds 204 to score.
        float dist = vertSize * resolution;

        for (int c = 0; c < chunkCount; c++)
        {
            Vector3[] vert = meshes[c].vertices;
            for (int i = 0, l = vert.Length; i < l; i++)
                vert[i] = new Vector3(vert[i].x - dist, vert[i].y, vert[i].z);
            meshes[c].vertices = vert;
            meshes[c].RecalculateBounds();

            for (int i = 0; i < resolution; i++)
            {
                points[c][i] = new Vector2(points[c][i].x - dist, points[c][i].y);
            }
            // The points are reassigned because the collider keeps its own copy of the array.
            chunks[c].GetComponent<EdgeCollider2D>().points = points[c];
        }
        tPlayer.position += Vector3.left * dist;
        player.bodyTransform.position += Vector3.left * dist;
        // previousPosition is moved by the same amount, so its offset from the body stays
        // unchanged by the shift.
        player.previousPosition.x -= dist;
        pos.x -= dist;

        score += Mathf.FloorToInt(dist);
    }

    void Start()
    {
        chunks = new GameObject[chunkCount];
        meshes = new Mesh[chunkCount];
        points = new Vector2[chunkCount][];

        // Start lays the first chunkCount chunks end to end; chunkIndex then wraps back to 0.
        for (int c = 0; c < chunkCount; c ++)
        {
            points[c] = new Vector2[resolution];
            GenerateChunk();
        }
    }

    void GenerateChunk()
    {
        // the direction the mountain changes to (left/right), this will be chosen randomly
        float turnDir = Random.Range(0, 2) == 0 ? -turnSpeed : turnSpeed;
        
        // generate the 2d points
        Vector3[] verts = new Vector3[resolution * 2];

        // generate triangles
        int[] tris = new int[resolution * 6];

        int v = 0;
        int t = 0;
        for (int i = 0; i < resolution; i++)
        {
            // The first point of each chunk is the previous chunk's last point, so chunks join
            // without a gap. The turn reverses when turnLength runs out or when the angle passes
            // angleLimit.x (lower bound) or angleLimit.y (upper bound) in the current direction.
            if (i > 0)
            {
                turnLength --;
                
                if (turnLength <= 0 || turnDir < 0 && angle < angleLimit.x || turnDir > 0 && angle > angleLimit.y)
                {
                    turnLength = Random.Range(turnMinLength, turnMaxLength);
                    turnDir = -turnDir;
                }
                angle += turnDir;
                // Each step moves vertSize along the current heading.
                pos += (Vector2)(Quaternion.Euler(0, 0, angle) * Vector3.up) * vertSize;
            }
            points[chunkIndex][i] = pos;

            if (i < resolution - 1)
            {
                tris[t ++] = v;
                tris[t ++] = v + 2;
                tris[t ++] = v + 1;
                tris[t ++] = v + 1;
                tris[t ++] = v + 2;
                tris[t ++] = v + 3;
            }

            // Each point gives two vertices, one on the surface and one directly below it at y =
            // 0, so the mesh fills the area under the line. The six indices per step form two
            // triangles between neighbouring pairs.
            verts[v ++] = pos;
            verts[v ++] = new Vector3(pos.x, 0, 0);
        }

        // assign edge collider
        if (chunks[chunkIndex] == null)
        {
            // create the mesh
            meshes[chunkIndex] = new Mesh();

            // create the gameobject
            var go = new GameObject("Chunk");
            var eCollider = go.AddComponent<EdgeCollider2D>();
            eCollider.points = points[chunkIndex];

            // assign a material to the mesh renderer
            var renderer = go.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = matMountain;

            // assign the mesh to the mesh filter
            var meshFilter = go.AddComponent<MeshFilter>();
            meshFilter.mesh = meshes[chunkIndex];

            chunks[chunkIndex] = go;
        }
        else
        {
            EdgeCollider2D eCollider = chunks[chunkIndex].GetComponent<EdgeCollider2D>();
            eCollider.points = points[chunkIndex];
        }

        // assign the mesh vertices and triangles
        meshes[chunkIndex].vertices = verts;
        meshes[chunkIndex].triangles = tris;
        meshes[chunkIndex].RecalculateBounds();

        chunkIndex ++;
        chunkIndex %= chunkCount;
    }
    #endregion
}
