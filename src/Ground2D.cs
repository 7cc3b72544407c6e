/*
 * When an animal's 2D collider hits this ground, its active toy gets a begin position 0.25 right
 * of the animal at World's floor height for that z, and begins removal.
 */
using UnityEngine;

public class Ground2D : MonoBehaviour {

    private void OnCollisionEnter2D(Collision2D collision)
    {
        var animal = collision.collider.GetComponent<AnimalBehaviour>();
        if (animal != null)
        {
            animal.activeToy.beginPos = animal.transform.position + new Vector3(0.25f, 0, 0);
            animal.activeToy.beginPos.y = World.instance.GetYFromZ(animal.activeToy.beginPos.z);
            animal.activeToy.BeginRemove();
        }
    }

}
