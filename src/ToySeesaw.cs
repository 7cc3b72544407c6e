/*
 * Runs a two-seat seesaw whose seats are ToySeesawBase toys. While both seats are Equipped, the
 * board tilts steadily from one limit to the other. On reaching it, the animal on the active seat
 * (seat 1 while side is positive, seat 0 otherwise) jumps for one second, spinning by any queued
 * trick angle, and side flips. Each frame it also places every seated animal 0.6 units above its
 * seat. Touches forwarded from the seats either show hover feedback on an empty seat or queue a
 * trick.
 */
using UnityEngine;

public class ToySeesaw : MonoBehaviour
{
    /// <summary>
    /// Direction of the next tilt and which seat jumps next; it is negated after each jump.
    /// </summary>
    public int side = 1;
    public Transform pivotTransform;
    public float rotationLimit = 15f;
    public float speedMultiplier = 2f;
    public float jumpVelocity = 5f;
    private float gravity = -9.81f;
    public float jumpHeight = 2f;
    private float rot;
    private int jumps;
    private float midairY;
    private bool midair = false;
    private float jumpTimer;
    public float noInteractionTimer;
    public ToySeesawBase[] seats;
    public float[] trickRotations;
    private float trickRotation;
    private float queuedTrickRotation;
    private float animalRotation;
    void Start()
    {
        rot = -rotationLimit;
        pivotTransform.eulerAngles = new Vector3(0, 0, rot);
    }

    public void OnTouch(DorvaraTouch touch)
    {
        // Each touch rewinds the occupied seats' stay timers to a random value below 1 second, so
        // their animals stay longer.
        for (int i = 0; i < 2; i++)
        {
            if (seats[i].state == ToyState.Equipped)
            {
                seats[i].equipedTimer = Random.Range(0,1f);
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (seats[i].state != ToyState.Equipped)
            {
                seats[i].hoverFeedback.hoverTouch = touch;
                seats[i].hoverFeedback.hovering = true;
                seats[i].hoverFeedback.hoveringTouch = true;
                return;
            }
        }

        // Reached only when both seats are taken; the next jump uses this trick.
        queuedTrickRotation = trickRotations[Random.Range(0, trickRotations.Length)];
    }
    public void Update()
    {
        var allEquiped = true;
        for (int i = 0; i < 2; i++)
        {
            if (seats[i].state != ToyState.Equipped)
            {
                allEquiped = false;
                break;
            }
        }

        // Nothing moves while the active seat is empty, and the seat positioning below is skipped
        // too.
        int index = side > 0 ? 1 : 0;
        if (seats[index].state != ToyState.Equipped)
            return;
        if (midair)
        {

            jumpTimer += Time.deltaTime;
            // The arc is evaluated between two zero points, so only its height from jumpHeight is
            // used, as the y offset.
            midairY = World.Parabola(Vector3.zero, Vector3.zero, jumpHeight, jumpTimer).y;
            // The spin grows linearly, so a trick of 360 has turned the animal once when jumpTimer
            // reaches 1.
            animalRotation = trickRotation * jumpTimer;

            if (jumpTimer >= 1)
            {
                animalRotation = 0;
                midairY = 0;
                midair = false;
                side = -side;
                seats[index].animal.animController.PlayAni(seats[index].animal.animList.Idle, true);
            }

        }
        else
        {
            if (allEquiped)
            {
                // The board angle is applied before rot advances, so it trails rot by one frame.
                pivotTransform.eulerAngles = new Vector3(0, 0, rot);
                rot += Time.deltaTime * speedMultiplier * side;
                // With the defaults (limit 15, speed 2 degrees per second), a full tilt from -15
                // to 15 takes 15 seconds.
                if (Mathf.Abs(rot) > rotationLimit)
                {
                    rot = rotationLimit * side;
                    midairY = 0;
                    midair = true;
                    jumpTimer = 0;
                    trickRotation = queuedTrickRotation;
                    queuedTrickRotation = 0;

                    seats[index].animal.animController.PlayAni(seats[index].animal.animList.InTheAir, true);
                    SoundController.instance.PlaySound(Sounds.AnimalJump,2,true,transform.position.x);
                    SoundController.instance.PlaySound(Sounds.SeesawSwings, 2, true, transform.position.x);
                }
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (seats[i].state == ToyState.Equipped)
            {
                // Only the active seat's animal gets the jump height and spin; the 0.6 matches the
                // lift applied in ToySeesawBase.EndEquip.
                seats[i].animal.transform.position = seats[i].transform.position + (index == i ? Vector3.up * midairY : Vector3.zero) + Vector3.up * (0.6f);
                seats[i].animal.transform.rotation = index == i ? Quaternion.Euler(0, 0, animalRotation) : Quaternion.identity;
            }
        }
    }
}
