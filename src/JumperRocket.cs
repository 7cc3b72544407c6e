/*
 * Moves the object along its own up axis at speed units per second.
 */
using UnityEngine;

public class JumperRocket : MonoBehaviour
{
    public float speed = 1;

    void Update()
    {
        transform.localPosition += transform.up * speed * Time.deltaTime;
    }
}
