/*
 * Jump platform that is solid only while the animal falls and bounces it on contact, half again
 * harder for trampolines. It can shatter into three physics parts. It removes itself when it
 * scrolls below the camera, or when it lies past the checkpoint on levels below World.toyCount.
 */
using UnityEngine;

public class JumperPlatform : MonoBehaviour
{
    public BoxCollider2D myCollider;
    public bool isTrampoline;
    public bool isBroken;
    public bool isCollapsing;
    public float collapseTime;
    public float breakTorque = 10.0f;
    public Rigidbody2D[] brokenParts;
    public SpriteRenderer spriteRend;
    public float breakImpulse = 1f;
    private bool broken;

    void Update()
    {
        // An animal moving upward passes through from below, and a broken platform never becomes
        // solid again.
        myCollider.enabled = JumperController.instance.animal.rb.velocity.y < 0 && !broken;
        if (this.transform.position.y + 0.5f < JumperController.instance.gameCamera.transform.position.y - JumperController.instance.gameCamera.orthographicSize)
        {
            Destroy(this.gameObject);
        }

        // The y is offset by chunkIndex times repositionDistance. With chunkIndex 2,
        // repositionDistance 50 and y 10, the value 110 is compared to checkpointDistance.
        if (JumperController.instance.jumperLevel < World.toyCount && this.transform.position.y + JumperController.instance.chunkIndex * JumperController.instance.repositionDistance > JumperController.instance.checkpointDistance)
        {
            Destroy(this.gameObject);
        }
    }

    public void Break()
    {
        broken = true;
        myCollider.enabled = false;
        spriteRend.enabled = false;
        // brokenParts needs at least three entries. The torques below alternate sign, so the outer
        // pieces spin one way and the middle one the other.
        for (int i = 0; i < 3; i++)
        {
            brokenParts[i].gameObject.SetActive(true);
            brokenParts[i].isKinematic = false;
            brokenParts[i].AddForce(Vector2.down * breakImpulse, ForceMode2D.Impulse);
        }
        brokenParts[0].AddTorque(-breakTorque, ForceMode2D.Impulse);
        brokenParts[1].AddTorque(breakTorque, ForceMode2D.Impulse);
        brokenParts[2].AddTorque(-breakTorque, ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Contacts from a CircleCollider2D are ignored.
        if (!(collision.collider as CircleCollider2D) && collision.gameObject.CompareTag("Animal"))
        {
            if (isBroken)
            {
                Break();
                JumperController.instance.animal.Jump(JumperController.instance.jumperImpulse * (isTrampoline ? 1.5f : 1));
            }
            else
            {
                JumperController.instance.animal.Jump(JumperController.instance.jumperImpulse * (isTrampoline ? 1.5f : 1));
            }
        }
    }
}
