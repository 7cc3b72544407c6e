/*
 * Collapsing platform. While isCollapsing and hasAnimal are set, Update counts collapseTime down
 * and drops the brokenParts one by one. When the time runs out, it fails the run through
 * JumperControllerV2 if the animal still stands on it without jumping.
 */
using UnityEngine;

public class JumperPlatformV2 : MonoBehaviour
{
    public bool isCorrectPath;
    public bool isTrampoline;
    public bool isBroken;
    public bool isFake;
    public bool isCollapsing;
    private float collapseTimeStart;
    public float collapseTime;
    public float breakTorque = 10.0f;
    public Rigidbody2D[] brokenParts;
    public SpriteRenderer spriteRend;
    public float breakImpulse = 1f;
    private bool broken;
    private bool[] isPartBroken;
    public GameObject gift;
    public GameObject coin;
    public bool hasAnimal;

    void Start()
    {
        isPartBroken = new bool[brokenParts.Length];
        // The original collapseTime is kept to space out the part breaks, because collapseTime
        // itself is counted down.
        collapseTimeStart = collapseTime;
    }

    void Update()
    {
        if (isCollapsing && hasAnimal)
        {
            collapseTime -= Time.deltaTime;
            for (int i = 0; i < brokenParts.Length; i++)
            {
                if (!isPartBroken[i])
                {
                    // Part i breaks once the remaining time falls below (Length-1-i)/Length of the
                    // start time. With 3 parts and 3 s, part 0 breaks at 2 s, part 1 at 1 s and
                    // part 2 just after 0.
                    if (collapseTime < (((brokenParts.Length - 1) - i) * collapseTimeStart / (brokenParts.Length)))
                    {
                        BreakPart(i);
                    }
                }
            }
            if (collapseTime <= 0)
            {
                if (JumperControllerV2.instance.currentPlatform.gameObject.GetInstanceID() == gameObject.GetInstanceID())
                {
                    if (!JumperControllerV2.instance.jumping)
                    {
                        JumperControllerV2.instance.Failed(true);
                        // Clearing hasAnimal stops the countdown and the Failed call on later
                        // frames.
                        hasAnimal = false;
                    }
                }
                Break();
            }
        }
    }

    public void BreakPart(int index)
    {
        if (hasAnimal)
        {
            SoundController.instance.PlaySound(Sounds.GroundBreak);
        }
        isPartBroken[index] = true;
        brokenParts[index].isKinematic = false;
        brokenParts[index].AddForce(Vector2.down * breakImpulse, ForceMode2D.Impulse);
        // Even indices spin one way and odd indices the other.
        brokenParts[index].AddTorque((breakTorque * (index % 2 == 0 ? -1 : 1)), ForceMode2D.Impulse);
    }

    public void Break()
    {
        broken = true;
    }
}
