/*
 * Moves the projectile along its local right axis at moveSpeed units per second.
 */
using UnityEngine;

public class SpaceProjectile : MonoBehaviour
{
    public float moveSpeed = 2;
    // Update is called once per frame
    void Update()
    {
        transform.position += transform.right * UnityEngine.Time.deltaTime * moveSpeed; 
    }
}
