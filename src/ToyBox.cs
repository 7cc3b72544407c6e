/*
 * Lets a box be dragged by touch. When it falls onto a walking animal, it rides on that animal
 * upside down for five seconds, then hops back to the ground. Update runs the ride as an arc onto
 * the animal, a snap-follow phase, and an arc down, with the Rigidbody kinematic from mount until
 * landing. During a drag, FixedUpdate sets velocity toward the touch, and Update ends the drag
 * when the touch phase is Ended.
 */
using UnityEngine;

public class ToyBox : MonoBehaviour
{
    public Rigidbody rb;
    public Collider myCollider;
    private DorvaraTouch touch;
    private bool dragging;

    public float jumpHeight = 2;
    private float jumpTime;
    private Vector3 startPos;

    private float lastZ;

    public Transform pivotTransform;

    private Vector3 smoothVelocity;
    public float smoothTime;
    private float smoothAngleVelocity;

    /// <summary>
    /// True from the moment the box lands on an animal until the arc down finishes.
    /// </summary>
    bool onAnimal = false;
    /// <summary>
    /// Set once the arc onto the animal completes; from then on the box is pinned to the animal
    /// each frame.
    /// </summary>
    bool snap = false;

    public Vector3 offset;
    public AnimalBehaviour animal;
    float onTimer;

    /// <summary>
    /// On a ridden box, a touch speeds up the animal. With a multiplier of 2, runForce becomes
    /// twice moveForce and the movement animation plays at 2.4 times speed.
    /// </summary>
    public virtual void OnTouch(DorvaraTouch _touch)
    {
        if (onAnimal)
        {
            var multiplier = UnityEngine.Random.Range(1.5f, 2.5f);
            animal.runForce = animal.moveForce * multiplier;
            animal.animList.TrackMovement.setTimeScale(multiplier * 1.2f);

        }
        else
        {
            touch = _touch;
            dragging = true;
            rb.useGravity = false;
            myCollider.sharedMaterial = null;

        }


    }

    /// <summary>
    /// Unlike ToyBase's version, this one starts from _startPos and resets jumpTime to 0 when it
    /// returns true, so back-to-back arcs need no manual reset.
    /// </summary>
    public bool AnimateFromTo(Vector3 _startPos, Vector3 _endPos, float rotation = 0)
    {
        jumpTime += Time.deltaTime * 1.5f;

        transform.position = World.Parabola(_startPos, _endPos, jumpHeight, jumpTime);
        transform.eulerAngles = Vector3.forward * Mathf.SmoothDampAngle(
                             transform.eulerAngles.z,
                             rotation,
                             ref smoothAngleVelocity, smoothTime);

        if (jumpTime >= 1)
        {
            jumpTime = 0;
            return true;
        }
        return false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!dragging)
        {

            if (collision.gameObject.CompareTag("Animal"))
            {
                AnimalBehaviour animal = collision.gameObject.GetComponent<AnimalBehaviour>();

                // Only an animal that may use this box and is Walking gets it. Riding turns off
                // the box collider so the box and animal stop colliding.
                if (animal.CanUseObject(gameObject) && animal.state == AnimalState.Walking)
                {
                    onAnimal = true;
                    this.animal = animal;
                    onTimer = 5f;
                    rb.isKinematic = true;
                    rb.useGravity = false;
                    myCollider.enabled = false;
                    animal.coolDownTimer.StartTimer(gameObject, 60);
                    startPos = transform.position;
                }
            }
        }
    }


    void Update()
    {
        if (!dragging)
        {
            if (!onAnimal)
                return;
            if (onTimer > 0)
            {
                onTimer -= Time.deltaTime;

                if (onTimer <= 0)
                {
                    // The arc down starts from where the box is when the ride ends.
                    startPos = transform.position;
                }
            }


            if (onTimer > 0)
            {
                if (snap)
                {
                    transform.position = animal.transform.position + offset;
                    transform.rotation = Quaternion.Euler(0, 0, 180);

                }
                else
                {
                    var finished = AnimateFromTo(startPos, animal.transform.position + offset, 180);
                    if (finished)
                        snap = true;
                }


                return;
            }
            // The target keeps x and z and takes the ground height for the box's current depth.
            var destiny = transform.position;
            destiny.y = World.instance.GetYFromZ(destiny.z);
            var finished2 = AnimateFromTo(startPos, destiny);

            if (finished2)
            {
                onAnimal = false;
                snap = false;
                rb.isKinematic = false;
                rb.useGravity = true;
                myCollider.enabled = true;
                transform.rotation = Quaternion.identity;

            }

        }
        else
        {
            if (touch.touch.phase == TouchPhase.Ended)
            {
                touch = null;
                dragging = false;
                rb.useGravity = true;

            }
        }
    }


    void FixedUpdate()
    {

        if (dragging)
        {
            Vector3 p = touch.pos;
            p.z = transform.position.z;
            Vector3 d = p - transform.position;
            // Proportional pull: a box 0.5 units from the touch moves at 10 units per second and
            // slows as it closes in. Z is kept, so the box stays at its depth.
            rb.velocity = d * 20f;
        }
    }
}
