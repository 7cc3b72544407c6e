/*
 * Turns fingers into DorvaraTouches; the mouse counts as one finger when there are no touches.
 * On Began it hands the touch to the Touchable under the finger, looking in the UI camera's space
 * first (when World.uiCam is set) and then in the game camera's; in the room a touch that hits
 * nothing drags the camera, and the room takes no touches while a popup is open. Every frame up
 * to and including the Ended one, the DorvaraTouch gets the finger's Touch and updates its
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    private const int MOUSE_FINGER = -1;
    private Dictionary<int, DorvaraTouch> touches = new Dictionary<int, DorvaraTouch>();
    private Vector2 lastMousePos;

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                UpdateTouch(touch.fingerId, touch);
            }
        }
        else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            Touch mouse = new Touch();
            mouse.fingerId = MOUSE_FINGER;
            mouse.position = Input.mousePosition;
            mouse.deltaPosition = Input.GetMouseButtonDown(0) ? Vector2.zero : mouse.position - lastMousePos;
            mouse.phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : Input.GetMouseButtonUp(0) ? TouchPhase.Ended : TouchPhase.Moved;
            lastMousePos = mouse.position;
            UpdateTouch(MOUSE_FINGER, mouse);
        }
    }

    private void UpdateTouch(int finger, Touch touch)
    {
        DorvaraTouch dorvaraTouch;
        if (touch.phase == TouchPhase.Began)
        {
            dorvaraTouch = Begin(touch);
            touches.Remove(finger);
            if (dorvaraTouch != null)
            {
                touches[finger] = dorvaraTouch;
            }
            return;
        }
        if (!touches.TryGetValue(finger, out dorvaraTouch))
        {
            return;
        }
        dorvaraTouch.touch = touch;
        dorvaraTouch.updatePos();
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            dorvaraTouch.active = false;
            touches.Remove(finger);
        }
    }

    private DorvaraTouch Begin(Touch touch)
    {
        World world = World.instance;
        if (world != null && world.popupActive)
        {
            return null;
        }

        Camera cam = World.uiCam;
        Touchable touchable = cam != null ? TouchableAt(cam, touch.position) : null;
        if (touchable == null)
        {
            cam = Camera.main;
            if (cam == null)
            {
                return null;
            }
            touchable = TouchableAt(cam, touch.position);
        }

        DorvaraTouch dorvaraTouch = new DorvaraTouch(touch, cam);
        if (touchable != null)
        {
            touchable.Touch(dorvaraTouch);
        }
        else if (world != null)
        {
            world.camMovement.BeginDragging(dorvaraTouch);
        }
        return dorvaraTouch;
    }

    private Touchable TouchableAt(Camera cam, Vector2 screenPos)
    {
        GameObject hit = World.GetCollisionObject(null, cam.ScreenToWorldPoint(screenPos));
        return hit == null ? null : hit.GetComponent<Touchable>();
    }
}
