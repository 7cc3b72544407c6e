/*
 * Holds a 2D collider, links to a toy, a bed and a seesaw, and touch-tracking fields with a
 * maxDiff of 40. Start and Update are empty.
 */
using UnityEngine;

public class Collideable : MonoBehaviour
{
    public Collider2D myCollider;
    public ToyBase toy;
    public BedBehaviour bed;
    public ToySeesaw toySeesaw;

    private DorvaraTouch touch;
    private float diffX;
    private float diffY;
    private float maxDiff = 40f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
