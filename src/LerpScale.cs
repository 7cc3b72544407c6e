/*
 * Animates the transform's local scale through a state machine chosen by lerpState. The states are
 * a small pulse (Lerp), a random pulse (RandomScale, reached through Delay), a smooth move to a
 * target (CustomScale), and additive curve animations (ScaleToCurve, LoopToCurve) read from an
 * AnimationCurvesPrefab. Awake, which OnEnable reruns, rebuilds the start and end scales for the
 * current state. OnDisable resets the scale to one, so each enable restarts the animation from the
 * object's current scale.
 */
using UnityEngine;
using UnityEngine.Events;

public class LerpScale : MonoBehaviour
{
    private bool isComplete;
    private Vector3 startScale = new Vector3(1, 1, 1);
    public Vector3 customStartScale;
    public Vector3 customEndScale;
    private Vector3 endScale;
    public float scaleIncrease = 0.05f;
    public int lerpCount = 1;
    //Increase it to make the lerp fast, decrease it to make the lerp slow
    public float pulsateSpeed = 5.0f;

    private float defaultTimer = -0.01f; //To prevent flicker on the image color or to make it start at the very beginning
    private float lerpDuration = 1f;
    private float lerpTimer;
    private int lerpCounter = 0;
    private const int pingPong = 2;

    public LerpState lerpState;

    public float delayTime;

    private float delayTimer;
    public float customSpeed;

    [Header("AnimationCurve variables for LerpState Scale To Curve")]
    public UnityEvent onComplete;

    public GameObject animationCurvePrefab;
    public AnimationCurves curve;
    public AnimationCurve selectedCurve;
    public float animationSpeed = 2;
    public float amplitude = 1;
    private float animationTime;

    private float lastScale;
    private float scaleVelocity;
    private float scale;
    private Vector3 customVelocity;

    private void Awake()
    {
        startScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // Default pulse target: a scale of 1 with a scaleIncrease of 0.05 gives an endScale of
        // 1.05 on every axis.
        endScale = new Vector3(startScale.x + scaleIncrease, startScale.y + scaleIncrease, startScale.z + scaleIncrease);

        if (lerpState == LerpState.CustomScale)
        {
            // CustomScale ignores the current scale and snaps to customStartScale.
            startScale = customStartScale;
            endScale = customEndScale;
            transform.localScale = startScale;
        }
        else if (lerpState == LerpState.ScaleToCurve)
        {
            selectedCurve = animationCurvePrefab.GetComponent<AnimationCurvesPrefab>().GetCurveByType(curve);
            // ScaleToCurve grows from zero, so the curve value alone becomes the scale.
            startScale = Vector3.zero;
            transform.localScale = startScale;
            animationTime = 0;
            lastScale = 0;
            scaleVelocity = 0;
            scale = 0;
            delayTimer = 0;
            isComplete = false;
        }
        else if (lerpState == LerpState.LoopToCurve)
        {
            selectedCurve = animationCurvePrefab.GetComponent<AnimationCurvesPrefab>().GetCurveByType(curve);
            // LoopToCurve keeps the current scale as a base and adds the curve on top.
            startScale = transform.localScale;
            animationTime = 0;
            lastScale = 0;
            scaleVelocity = 0;
            scale = 0;
            delayTimer = 0;
        }
    }

    private void OnEnable()
    {
        // Awake runs again on each enable. On the first enable it has just run, so the setup
        // happens twice with the same result.
        Awake();
    }

    private void OnDisable()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    private void Start()
    {
    }

    public void StartCustomlerp(Vector3 _start, Vector3 _end, float _delay)
    {
        // Sets the target and delay but leaves delayTimer as it is, so time already counted toward
        // an earlier delay still counts.
        delayTime = _delay;
        startScale = _start;
        endScale = _end;
        lerpState = LerpState.CustomScale;
    }

    public void StartCustomLerp(LerpState _lerpState = LerpState.Lerp, float _pulsateSpeed = 5f, int _pulsateCount = 2, float _scaleIncrease = .05f, float _delay = 0)
    {
        lerpState = _lerpState;
        pulsateSpeed = _pulsateSpeed;
        lerpCount = _pulsateCount;
        scaleIncrease = _scaleIncrease;
        // endScale is rebuilt from the current startScale, so a new scaleIncrease takes effect.
        endScale = new Vector3(startScale.x + scaleIncrease, startScale.y + scaleIncrease, startScale.z + scaleIncrease);
        delayTime = _delay;
        delayTimer = 0;
    }

    //Start the scale lerp
    public void StartLerp()
    {
        lerpTimer = defaultTimer;
        lerpState = LerpState.Lerp;
    }

    public void StartRandomScaleLerp()
    {
        lerpTimer = defaultTimer;
        lerpState = LerpState.RandomScale;
    }

    public void StartLerp(float _delay)
    {
        // The object is hidden at zero scale during the delay. When the delay runs out, Update
        // moves to RandomScale, not Lerp.
        transform.localScale = Vector3.zero;
        delayTime = _delay;
        delayTimer = 0;
        lerpTimer = defaultTimer;
        lerpState = LerpState.Delay;
    }

    //End the scale lerp
    public void EndLerp()
    {
        // Leaves the scale where the animation stopped.
        lerpState = LerpState.Neutral;
        lerpCounter = 0;//Reset the lerpCounter
        lerpTimer = defaultTimer;
    }

    // Update is called once per frame
    private void Update()
    {
        //Depending on the _lerpState, do different things
        switch (lerpState)
        {
            case LerpState.LoopToCurve:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delayTime)
                {
                    // animationTime is clamped to 0..1. With an animationSpeed of 2, one pass of
                    // the curve takes half a second, after which LoopToCurve wraps back to 0.
                    animationTime += Time.deltaTime * animationSpeed;
                    animationTime = Mathf.Clamp01(animationTime);
                    float curveScale = selectedCurve.Evaluate(animationTime);
                    // The offset added last frame is removed first and the new smoothed offset is
                    // added. The result is the base scale plus the smoothed curve value times
                    // amplitude, and scale changes made elsewhere are kept.
                    transform.localScale -= (Vector3.one * lastScale);
                    float targetInp = curveScale * amplitude;
                    // A SmoothDamp of 0.02 s trails the curve slightly and smooths the step when
                    // animationTime wraps from 1 back to 0.
                    scale = Mathf.SmoothDamp(scale, targetInp, ref scaleVelocity, 0.02f);
                    transform.localScale += Vector3.one * scale;
                    lastScale = scale;
                    if (animationTime >= 1)
                    {
                        animationTime = 0;
                    }
                }
                break;

            case LerpState.ScaleToCurve:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delayTime)
                {
                    animationTime += Time.deltaTime * animationSpeed;
                    animationTime = Mathf.Clamp01(animationTime);
                    float curveScale = selectedCurve.Evaluate(animationTime);
                    transform.localScale -= (Vector3.one * lastScale);
                    float targetInp = curveScale * amplitude;
                    scale = Mathf.SmoothDamp(scale, targetInp, ref scaleVelocity, 0.02f);
                    transform.localScale += Vector3.one * scale;
                    lastScale = scale;
                    // animationTime stays at 1 after a pass, so the scale holds near the curve's
                    // last value. isComplete makes onComplete fire once per enable.
                    if (animationTime >= 1 && onComplete != null && !isComplete)
                    {
                        isComplete = true;
                        onComplete.Invoke();
                    }
                }
                break;

            case LerpState.CustomScale:
                {
                    delayTimer += Time.deltaTime;
                    if (delayTimer >= delayTime)
                    {
                        // customSpeed is the smooth time; the velocity carries over between frames.
                        transform.localScale = Vector3.SmoothDamp(transform.localScale, endScale, ref customVelocity, customSpeed);
                        // Unity's Vector3 equality is approximate, so the lerp ends once the scale
                        // is within a tiny distance of endScale.
                        if (transform.localScale == endScale)
                        {
                            EndLerp();
                        }
                    }
                    break;
                }

            case LerpState.Delay:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delayTime)
                {
                    StartRandomScaleLerp();
                }
                break;

            case LerpState.Lerp:
                {
                    // The Lerp pulse also waits for delayTime. StartLerp does not reset
                    // delayTimer, so a delay that has already elapsed is not repeated.
                    delayTimer += Time.deltaTime;
                    if (delayTimer >= delayTime)
                    {
                        lerpTimer += Time.deltaTime * pulsateSpeed;

                        if (lerpTimer > (lerpDuration * pingPong))
                        {
                            lerpTimer = defaultTimer;
                            lerpCounter++;
                        }

                        // A lerpCount of 0 pulses forever.
                        if (lerpCounter >= lerpCount && lerpCount != 0)
                        {
                            EndLerp();
                            return;
                        }

                        float perc = Mathf.PingPong(lerpTimer, lerpDuration);
                        transform.localScale = Vector3.Lerp(startScale, endScale, perc);
                    }
                    break;
                }

            case LerpState.RandomScale:
                {
                    lerpTimer += Time.deltaTime * pulsateSpeed;

                    if (lerpTimer > (lerpDuration * pingPong))
                    {
                        lerpTimer = defaultTimer;
                        // Each cycle picks a new target. With startScale 1, scaleIncrease 0.05 and
                        // a random draw of 0.1, the target is 1.155 on every axis, so the pulse
                        // swings around the start scale.
                        endScale = new Vector3(startScale.x + scaleIncrease, startScale.y + scaleIncrease, startScale.z + scaleIncrease)
                            * (1 + Random.Range(-0.2f, 0.2f));
                        lerpCounter++;
                    }

                    if (lerpCounter >= lerpCount && lerpCount != 0)
                    {
                        EndLerp();
                        return;
                    }

                    float perc = Mathf.PingPong(lerpTimer, lerpDuration);
                    transform.localScale = Vector3.Lerp(startScale, endScale, perc);
                    break;
                }
        }
    }
}
