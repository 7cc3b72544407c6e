/*
 * Gives the ball a random material and returns it above the pit once it has been more than 2 units
 * away for 3 seconds.
 */
using UnityEngine;

public class BallPitBall : MonoBehaviour
{

    public Rigidbody rb;
    public MeshRenderer mr;
    public Material[] mats;
    float lastZ;
    public Transform pit;
    float returnTimer = 3;

    void Start()
    {
        mr.sharedMaterial = mats[UnityEngine.Random.Range(0, mats.Length)];
    }

    void Update()
    {

        // The timer is not reset when the ball comes back on its own, so time spent away adds up
        // across trips.
        if (Vector3.Distance(rb.position, pit.position) > 2)
        {
            returnTimer -= Time.deltaTime;

            if (returnTimer <= 0)
            {
                returnTimer = 3;
                transform.position = pit.position + new Vector3(0, 1, 0.75f);
            }
        }
    }
}
