/*
 * Makes a physics ball that can be dragged and thrown. OnTouch starts a drag: gravity is turned
 * off, the bounce material is removed and the optional offset is undone. FixedUpdate then steers
 * the velocity toward the touch point. When the touch ends, Update caps the speed at
 * maxThrowVelocity and restores gravity, the material and the offset. Collisions pin z to its last
 * value on "Bottom" surfaces and push the ball away from interested animals. interestTimer is
 * reset to 5 on every touch and counts down only after release.
 */
using UnityEngine;

public class ToyBall : MonoBehaviour
{
    public Rigidbody rb;
    public Collider myCollider;
    public SphereCollider sphereCollider;
    public PhysicMaterial pMat;
    public Transform pivotTransform;
    public float impulse = 2f;
    public float maxThrowVelocity = 12f;
    public float offsetY;
    public bool offset;

    DorvaraTouch touch;
    bool dragging;
    float lastZ;
    public float interestTimer;

    // Start is called before the first frame update
    void Start()
    {
        // If several balls exist, the last one to start is the one World holds.
        World.instance.ball = this;
    }

    public virtual void OnTouch(DorvaraTouch _touch)
    {
        touch = _touch;
        dragging = true;
        rb.useGravity = false;
        myCollider.sharedMaterial = null;
        interestTimer = 5f;

        if (offset)
        {
            if (sphereCollider != null)
                sphereCollider.center = Vector3.zero;
            pivotTransform.localPosition = Vector3.zero;

            transform.position += transform.up * offsetY;
        }
    }

    void OnCollisionStay(Collision collision)
    {
        // Resting on Bottom cancels z motion and puts z back to the value recorded in FixedUpdate
        // before this physics step.
        if (!dragging && (collision.gameObject.CompareTag("Bottom")))
        {
            //lock z position when touching "Bottom"
            Vector3 vel = rb.velocity;
            vel.z = 0;
            rb.velocity = vel;
            Vector3 pos = rb.position;
            pos.z = lastZ;
            rb.position = pos;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (dragging)
            return;

        // Volume scales with impact speed: a relative speed of 15 gives 1.0.
        SoundController.instance.PlaySound(Sounds.BallHit, collision.relativeVelocity.magnitude / 15);

        if (collision.gameObject.CompareTag("Bottom"))
        {
            //lock z position when touching "Bottom"
            Vector3 vel = rb.velocity;
            vel.z = 0;
            rb.velocity = vel;
            Vector3 pos = rb.position;
            pos.z = lastZ;
            rb.position = pos;
        }
        if (collision.gameObject.CompareTag("Animal"))
        {
            // Animal-tagged objects need an AnimalBehaviour on the same object for this call to
            // succeed.
            AnimalBehaviour other = collision.gameObject.GetComponent<AnimalBehaviour>();
            other.AnimalCollision();

            if (other.interestedInBall)
            {
                // With impulse 2, the kick is the contact normal times 2 plus 1 upward.
                rb.AddForce(
                    collision.contacts[0].normal * impulse +
                     Vector3.up * (impulse * .5f),
                     ForceMode.Impulse);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!dragging)
        {
            if (interestTimer > 0f)
            {
                interestTimer -= Time.deltaTime;
                return;
            }
        }
        else
        {
            //drop if released
            if (touch.touch.phase == TouchPhase.Ended)
            {
                touch = null;
                dragging = false;
                // Keeps the direction and caps the speed: a throw at 20 leaves at 12, and a slower
                // throw is unchanged.
                rb.velocity = rb.velocity.normalized * Mathf.Min(rb.velocity.magnitude, maxThrowVelocity);
                rb.useGravity = true;
                myCollider.sharedMaterial = pMat;

                if (offset)
                {
                    // Restores the offset pivot and moves the transform down by the same amount,
                    // the reverse of OnTouch.
                    if (sphereCollider != null)
                        sphereCollider.center = Vector3.up * offsetY;
                    pivotTransform.localPosition = Vector3.up * offsetY;

                    transform.position -= transform.up * offsetY;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Recorded before the physics step so that the collision callbacks can restore the
        // previous z.
        lastZ = rb.position.z;

        if (dragging)
        {
            Vector3 target = touch.pos;
            target.z = transform.position.z;
            // The target keeps the ball's z, so dragging moves only x and y. The velocity is the
            // gap times 20: a gap of 0.1 gives a speed of 2, which closes the gap in about one
            // twentieth of a second.
            Vector3 delta = target - transform.position;
            rb.velocity = delta * 20;
        }
    }
}
