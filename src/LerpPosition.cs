/*
 * Moves obj back and forth between startPos and random points inside the bounds rectangle.
 * StartRandomLerp, or a Delay that expires, picks an endPos, and the Random state ping-pongs
 * toward it, choosing a new endPos after each full cycle. startPos is never assigned, so it stays
 * at the zero vector and the motion is relative to the parent's origin.
 */
using UnityEngine;

public class LerpPosition : MonoBehaviour
{
    private Vector3 startPos;
    public Vector3 endPos;
    public RectTransform bounds;
    public RectTransform obj;

    public int lerpCount = 1;
    public float lerpSpeed = 5.0f;
    //Increase it to make the lerp fast, decrease it to make the lerp slow
    private float defaultTimer = -0.01f; //To prevent flicker on the image color or to make it start at the very beginning
    private float lerpDuration = 1f;
    private float lerpTimer;
    private int lerpCounter = 0;
    private const int pingPong = 2;

    public LerpPositionState lerpState;
    // Start is called before the first frame update

    private void Start()
    {
    }

    private LerpPositionState nextLerpState;
    private float delayTime;
    private float delayTimer;

    public void StartWithDelay(float _delay, LerpPositionState _nextLerpState)
    {
        delayTime = _delay;
        delayTimer = 0;
        lerpState = LerpPositionState.Delay;
        nextLerpState = _nextLerpState;
    }

    public void StartRandomLerp()
    {
        // Points are centered on zero: bounds of 200 by 100 give x in -100..100 and y in -50..50.
        endPos = new Vector3(
            Random.Range((-bounds.sizeDelta.x) / 2f, bounds.sizeDelta.x / 2),
            Random.Range((-bounds.sizeDelta.y) / 2f, bounds.sizeDelta.y / 2),
            0);
        lerpCounter = 0;
        lerpState = LerpPositionState.Random;
    }

    private void StartDelayedLerp()
    {
        // Any other next state leaves the object in Delay, and this check repeats every frame.
        if (nextLerpState == LerpPositionState.Random)
        {
            StartRandomLerp();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        //Depending on the _lerpState, do different things
        switch (lerpState)
        {
            case LerpPositionState.Delay:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delayTime)
                {
                    StartDelayedLerp();
                }
                break;

            case LerpPositionState.Random:
                {
                    // StartRandomLerp resets the counter but not the timer, so a restart
                    // continues the cycle in progress.
                    lerpTimer += Time.deltaTime * lerpSpeed;

                    if (lerpTimer > (lerpDuration * pingPong))
                    {
                        lerpTimer = defaultTimer;
                        lerpCounter++;
                        endPos = new Vector3(
                            Random.Range((-bounds.sizeDelta.x) / 2f, bounds.sizeDelta.x / 2),
                            Random.Range((-bounds.sizeDelta.y) / 2f, bounds.sizeDelta.y / 2),
                            0);
                    }

                    // After lerpCount cycles obj stops moving but the state stays Random. A
                    // lerpCount of 0 means endless.
                    if (lerpCounter < lerpCount || lerpCount == 0)
                    {
                        float perc = Mathf.PingPong(lerpTimer, lerpDuration);
                        obj.localPosition = Vector3.Lerp(startPos, endPos, perc);
                    }
                    break;
                }
        }
    }
}
