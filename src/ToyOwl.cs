/*
 * A draggable owl. A touch takes it off gravity and pulls it toward the touch each physics step;
 * release gives back gravity and its physic material. While it rests on a Bottom-tagged surface,
 * its depth is held at the last z recorded in FixedUpdate. Each touch refills interestTimer to 5
 * seconds, and it counts down while the owl is not dragged.
 */
using UnityEngine;

public class ToyOwl : MonoBehaviour
{
    public Rigidbody rb;
    public Collider myCollider;
    public PhysicMaterial pMat;
    private DorvaraTouch touch;
    private bool dragging;

    private float lastZ;

    public float interestTimer;

    public float offsetY;
    public bool offset;

    public Transform pivotTransform;

    void Start()
    {

    }

    public virtual void OnTouch(DorvaraTouch _touch)
    {

        touch = _touch;
        dragging = true;
        rb.useGravity = false;
        myCollider.sharedMaterial = null;
        interestTimer = 5f;

        // Moves the body's origin up by offsetY and puts the pivot at that origin. With the pivot
        // at Vector3.up * offsetY (as release restores it) and unit scale, the pivot stays put in
        // the world. Release undoes both steps.
        if (offset)
        {
            pivotTransform.localPosition = Vector3.zero;
            transform.position += transform.up * offsetY;
        }


    }
    /// <summary>
    /// While resting on a Bottom surface, the z velocity is zeroed and the position is put back to
    /// lastZ, so contact cannot push the owl in depth.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (!dragging)
            if (collision.gameObject.CompareTag("Bottom"))
            {
                var velocity = rb.velocity;
                velocity.z = 0;
                rb.velocity = velocity;
                var position = rb.position;
                position.z = lastZ;
                rb.position = position;


            }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (!dragging)
        {
            if (collision.gameObject.CompareTag("Bottom"))
            {
                var velocity = rb.velocity;
                velocity.z = 0;
                rb.velocity = velocity;
                var position = rb.position;
                position.z = lastZ;
                rb.position = position;
            }

            if (collision.gameObject.CompareTag("Animal"))
            {
                AnimalBehaviour animal = collision.gameObject.GetComponent<AnimalBehaviour>();
            }

        }
    }

    void Update()
    {
        if (!dragging)
        {
            if (interestTimer > 0)
            {
                interestTimer -= Time.deltaTime;
                return;
            }

        }
        else
        {
            if (touch.touch.phase == TouchPhase.Ended)
            {
                touch = null;
                dragging = false;
                rb.useGravity = true;
                myCollider.sharedMaterial = pMat;

                if (offset)
                {
                    pivotTransform.localPosition = Vector3.up * offsetY;
                    transform.position -= transform.up * offsetY;
                }

            }
        }
    }


    void FixedUpdate()
    {
        // Recorded before each physics step, so the Bottom handlers restore the depth from before
        // the contact moved it.
        lastZ = rb.position.z;
        if (dragging)
        {
            Vector3 p = touch.pos;
            p.z = transform.position.z;
            Vector3 d = p - transform.position;
            // Same pull as ToyBox's drag: velocity is 20 times the offset to the touch.
            rb.velocity = d * 20f;
        }
    }
}
