/*
 * Pulses an Image and/or SpriteRenderer between startColor and endColor through a small state
 * machine in Update. Delay waits and then switches to Lerp. Lerp ping-pongs the color and counts
 * full cycles until lerpCount is reached, when EndLerp restores startColor. Start begins the pulse
 * only if the inspector state is already Lerp.
 */
using UnityEngine;
using UnityEngine.UI;

public class LerpColor : MonoBehaviour
{
    [Header("Assign Image Or SpriteRenderer, depending on object type.")]
    public Image image;
    public SpriteRenderer sprite;
    public Color startColor = Color.white;
    public Color endColor = Color.red;
    // For every count the Lerp ends i.e 1 will mean 1 lerp ends 2 will mean 2 lerp ends
    public int lerpCount = 1;
    //Increase it to make the lerp fast, decrease it to make the lerp slow
    public float lerpSpeed = 5.0f;

    private float defaultTimer = -0.01f; //To prevent flicker on the image color or to make it start at the very beginning
    private float lerpDuration = 1f;
    private float lerpTimer;
    private int lerpMultiplier = 1;
    private int lerpCounter = 0;
    private Color lerpedColor = Color.white;
    private const int pingPong = 2;

    public LerpState lerpState;
    // Start is called before the first frame update

    private void Start()
    {
        if (lerpState == LerpState.Lerp)
        {
            StartLerp();
        }
    }

    /// <summary>
    /// Sets the state, speed and count without resetting the timer or the cycle counter.
    /// </summary>
    public void StartCustomLerp(LerpState _lerpState = LerpState.Lerp, float _lerpSpeed = 5f, int _lerpCount = 2)
    {
        lerpState = _lerpState;
        lerpSpeed = _lerpSpeed;
        lerpCount = _lerpCount;
    }

    //Start the color lerp
    public void StartLerp()
    {
        lerpTimer = defaultTimer;
        lerpState = LerpState.Lerp;
    }

    private float delayTime;
    private float delayTimer;

    public void StartLerp(float _delay)
    {
        delayTime = _delay;
        delayTimer = 0;
        lerpTimer = defaultTimer;
        lerpState = LerpState.Delay;
    }

    //End the color lerp
    public void EndLerp()
    {
        lerpState = LerpState.Neutral;
        lerpedColor = startColor; //Reset the lerpedColor
        ApplyColor(startColor); //Set the color back to its initial value
        lerpCounter = 0;//Reset the lerpCounter
        lerpTimer = defaultTimer;
    }

    private void ApplyColor(Color _color)
    {
        if (image != null)
        {
            image.color = _color;
        }

        // Both targets are colored when both are assigned.
        if (sprite != null)
        {
            sprite.color = _color;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        //Depending on the _lerpState, do different things
        switch (lerpState)
        {
            // StartLerp resets the timer when the delay runs out, so the pulse always starts from
            // startColor.
            case LerpState.Delay:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delayTime)
                {
                    StartLerp();
                }
                break;

            case LerpState.Lerp:
                {
                    // One cycle is the timer going from -0.01 to 2 (lerpDuration times pingPong).
                    // At lerpSpeed 5 that takes about 0.4 seconds.
                    lerpTimer += Time.deltaTime * lerpSpeed;

                    if (lerpTimer > (lerpDuration * pingPong))
                    {
                        lerpTimer = defaultTimer;
                        lerpCounter++;
                    }

                    // A lerpCount of 0 never ends. Otherwise, with lerpCount 2 the pulse stops
                    // after the second full cycle.
                    if (lerpCounter >= lerpCount && lerpCount != 0)
                    {
                        EndLerp();
                        return;
                    }

                    // PingPong maps the timer to 0, then 1, then 0, so the color reaches endColor
                    // and comes back within one cycle.
                    float perc = Mathf.PingPong(lerpTimer, lerpDuration);

                    lerpedColor = Color.Lerp(startColor, endColor, perc);

                    ApplyColor(lerpedColor); //Apply the lerped color
                    break;
                }
        }
    }
}
