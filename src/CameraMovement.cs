/*
 * Drags the game camera sideways with one touch. Each frame the camera moves by the opposite of
 * the change in the touch's x relative to the camera, kept inside the room.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private bool dragging = false;
    private float last_x;
    private DorvaraTouch touch;

    void Update()
    {
        if( dragging )
        {
            // The drag stops once the touch ends, but this last frame still applies its movement.
            if( touch.touch.phase == TouchPhase.Ended )
                dragging = false;
            float newPoint = GetMousePoint();
            float change_x = -( newPoint - last_x );
            last_x = newPoint;
            MovePosition( change_x );
        }
    }

    private float GetMousePoint()
    {
        return touch.pos.x - World.instance.gameCamera.transform.position.x;
    }

    public void BeginDragging( DorvaraTouch touch )
    {
        this.touch = touch;
        dragging = true;
        last_x = touch.pos.x - World.instance.gameCamera.transform.position.x;
    }

    public float MovePosition( float _x )
    {
        var cam = World.instance.gameCamera;
        float x = cam.transform.position.x + _x;
        // Half of the visible width. With orthographicSize 5 and aspect 1.6 it is 8, so the camera
        // center stays 8 units inside each room edge.
        float hz = cam.orthographicSize * cam.aspect * 2f / 2f;
        x = Mathf.Clamp( x, -World.instance.roomWidthLeft + hz, World.instance.roomWidthRight - hz );
        cam.transform.position = new Vector3( x, cam.transform.position.y, cam.transform.position.z );
        return _x;
    }
}
