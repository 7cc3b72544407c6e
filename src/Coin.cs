/*
 * Holds data for one flying coin: spawn time, value and start position. CoinsBar sets and reads
 * it, and Start and Update do nothing.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    [HideInInspector]
    public float time;
    [HideInInspector]
    public int amount;
    [HideInInspector]
    public Vector3 origin;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
