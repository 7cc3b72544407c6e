/*
 * Controls the player character in the jumper minigame. Rigidbody2D physics moves the root object,
 * while a detached body transform is interpolated between physics steps and leaned by horizontal
 * speed. Jump sets the upward velocity and restarts the Spine animation. FixedUpdate damps
 * horizontal speed and adds extra gravity. Update turns touch input into sideways force, either
 * through the UI Left/Right buttons or by where the touch lands relative to the jumper. Touching
 * an object tagged JumperBottom calls GameOver on JumperController.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;

public class AnimalJumper : MonoBehaviour
{
    public Rigidbody2D rb;
    float jumperVel;
    public Transform bodyTransform;
    Vector3 previousPosition;
    public SkeletonAnimation skelAnim;
    float jumpCooldown = 0f;
    bool falling;
    public float leanMultiplier = 1;
    float rotVelocity;
    public float rotSmoothTime = 0.2f;
    public CircleCollider2D circleCollider;
    public AudioClip clipJump;

    void Start()
    {
        // Detaching the body lets Update place it by interpolation instead of having it follow the
        // rigidbody rigidly.
        bodyTransform.SetParent(null);
    }

    public void PlayJumpAnimation()
    {
        skelAnim.AnimationState.ClearTrack(0);
        skelAnim.Skeleton.SetToSetupPose();

        skelAnim.AnimationState.SetAnimation(0, "Squat", true);
        skelAnim.AnimationState.AddAnimation(0,"InTheAir", true, -1f); //adds animation after finish

        // Clearing falling lets FixedUpdate switch back to Squat once the jump reaches its peak
        // and starts to descend.
        falling = false;
    }

    /// <summary>
    /// Ignored before JumperController has started and for 0.5 s after a jump. It overwrites
    /// vertical velocity rather than adding to it, so every jump reaches the same height.
    /// </summary>
    public void Jump(float impulse)
    {
        if (JumperController.instance.started == false)
            return;

        if (jumpCooldown > 0)
            return;
        Vector2 vel = rb.velocity;
        vel.y = impulse;
        rb.velocity = vel;

        PlayJumpAnimation();

        jumpCooldown = 0.5f;

        SoundController.instance.PlaySound(clipJump, false, 0f);
    }



    void FixedUpdate()
    {
        bodyTransform.position = transform.position;
        // Stores the position before the physics step; Update interpolates from this point to the
        // position after the step.
        previousPosition = bodyTransform.position;

        Vector2 vel = rb.velocity;
        // Horizontal speed is smoothed toward zero using JumperController's smooth time, then
        // clamped to ±jumperLimitVel.
        vel.x = Mathf.SmoothDamp(vel.x, 0, ref jumperVel, JumperController.instance.jumperSmoothTime);
        vel.x = Mathf.Clamp(vel.x, -JumperController.instance.jumperLimitVel, JumperController.instance.jumperLimitVel);
        rb.velocity = vel;

        rb.AddForce(Vector2.down * JumperController.instance.jumperGravity);

        // Runs once per descent: falling stays true until PlayJumpAnimation resets it.
        if (!falling && vel.y < 0)
        {
            skelAnim.AnimationState.SetAnimation(0, "Squat", true);
            falling = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("JumperBottom"))
        {
            JumperController.instance.GameOver();
        }        
    }

    void Update()
    {
        // The collider is on while the jumper rises or has zero vertical speed, and off while it
        // falls.
        circleCollider.enabled = rb.velocity.y >= 0;


        if (jumpCooldown > 0)
            jumpCooldown -= Time.deltaTime;

        // t is the fraction of a fixed step that has passed since the last one. For example, with
        // fixedDeltaTime 0.02 and 0.01 s elapsed, t is 0.5, halfway between positions.
        float t = (Time.time - Time.fixedTime) / Time.fixedDeltaTime;
        bodyTransform.position = Vector3.Lerp(previousPosition, transform.position, t);
        // Lean opposes motion: vx 10 with leanMultiplier 1 gives a target of -10 degrees.
        float targetEuler = rb.velocity.x * -leanMultiplier;
        bodyTransform.eulerAngles = new Vector3(0, 0, Mathf.SmoothDampAngle(bodyTransform.eulerAngles.z, targetEuler, ref rotVelocity, rotSmoothTime));

        bool hitLeft = false;
        bool hitRight = false;

        foreach (Touch touch in Input.touches)
        {
            Vector3 touchPos = JumperController.instance.gameCamera.ScreenToWorldPoint(touch.position);

            PointerEventData pointer = new PointerEventData(JumperController.instance.uiEventSystem);
            pointer.position = touch.position;
            List<RaycastResult> results = new List<RaycastResult>();
            JumperController.instance.uiRaycaster.Raycast(pointer, results);
            // Only the topmost UI hit is checked. A touch that misses both buttons pushes toward
            // its side of the jumper, and each touch adds its own force.
            if (results.Count > 0 && results[0].gameObject.CompareTag("Right"))
            {
                rb.AddForce(Vector2.right * JumperController.instance.jumperForce, ForceMode2D.Force);
                hitRight = true;
            }
            else if (results.Count > 0 && results[0].gameObject.CompareTag("Left"))
            {
                hitLeft = true;
                rb.AddForce(Vector2.left * JumperController.instance.jumperForce, ForceMode2D.Force);
            }
            else if (touchPos.x > this.transform.position.x)
            {
                rb.AddForce(Vector2.right * JumperController.instance.jumperForce, ForceMode2D.Force);
            }
            else
            {
                rb.AddForce(Vector2.left * JumperController.instance.jumperForce, ForceMode2D.Force);
            }
        }

        // A button is enlarged only when a touch hit it through the UI raycast this frame.
        JumperController.instance.btnLeft.transform.localScale = Vector3.one * (hitLeft ? 1.25f : 1);
        JumperController.instance.btnRight.transform.localScale = Vector3.one * (hitRight ? 1.25f : 1);
    }
}
