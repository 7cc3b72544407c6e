/*
 * Invisible trigger. On first contact with an Animal-tagged collider, it spawns the controller's
 * flying ball at flyingBallTransform, launches it along that transform's up axis at
 * flyingBallVelocity, and destroys itself.
 */
using UnityEngine;

public class JumperTrigger : MonoBehaviour
{
    public SpriteRenderer spriteRend;
    private bool triggered;
    public JumperEvents jumperEvent;
    public Transform flyingBallTransform;
    public float flyingBallVelocity;

    private void Start()
    {
        spriteRend.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!triggered && collision.gameObject.CompareTag("Animal"))
        {
            GameObject go = Instantiate(JumperController.instance.prefabFlyingBall, flyingBallTransform.position, Quaternion.identity);
            go.GetComponent<Rigidbody2D>().velocity = flyingBallTransform.up * flyingBallVelocity;
            triggered = true;
            Destroy(this.gameObject);
        }
    }
}
