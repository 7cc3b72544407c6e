/*
 * Tracks one touch, or a bare screen position, as a world point seen through a camera, records
 * where and when it started, and classifies it as a swipe at most once. Each updatePos call reads
 * only the stored touch field, so the touch must be replaced before calling; the first call more
 * than 0.05 seconds after start runs the swipe test.
 */
using UnityEngine;


public class DorvaraTouch
{
    #region Variables

    public Touch touch;
    public Camera camSpace;
    public Vector3 pos;
    public Vector3 screenPos;
    public Vector3 startPos;
    public bool active;

    public TouchGesture gesture;

    #region Time printMods

    public float startTime;
    public float swipeDistanceThreshold = 0.2f;

    #endregion

    private bool swipeTested = false;
    private Vector3 prevPos;
    private Vector3 currentPos;
    public Vector2 swipeDirection;
    public float swipeDistance;
    #endregion

    #region Constructors

    public DorvaraTouch(Touch _touch, Camera _camSpace)
    {
        this.touch = _touch;
        this.camSpace = _camSpace;
        this.active = true;

        updatePos();
        startPos = pos;
        startTime = Time.time;
    }

    public DorvaraTouch(Vector2 pos, Camera _camSpace)
    {
        touch = new Touch();
        touch.position = pos;
        this.camSpace = _camSpace;
        this.active = true;

        updatePos();
        startPos = camSpace.ScreenToWorldPoint(pos);
        startTime = Time.time;
    }
    #endregion

    #region Functions
    public void updatePos()
    {
        pos = camSpace.ScreenToWorldPoint(touch.position);

        currentPos = screenPos = touch.position;

        // startPos is still zero during the constructors' own updatePos call, so that call returns
        // here; a start at exactly the world origin also never gets a swipe test.
        if (startPos == Vector3.zero)
            return;

        if (!swipeTested)
        {
            if (Time.time > startTime + 0.05f)
            {
                swipeTested = true;
                // Vector2.Distance drops z, so the test compares world x and y: with the 0.2
                // threshold, a start of (0,1) and a pos of (0,1.3) give 0.3, which is a swipe.
                swipeDistance = Vector2.Distance(startPos, pos);

                if (swipeDistance >= swipeDistanceThreshold)
                {
                    swipeDirection = prevPos - currentPos;   // - because if we want a forward vector of the touch position to be positive we need to swap the order 
                    swipeDirection.Normalize();
                    gesture = TouchGesture.Swipe;
                }
            }
        }

        prevPos = touch.position;
    }
    #endregion
}
