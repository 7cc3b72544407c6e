/*
 * Runs the space minigame each frame: it spawns enemies and player projectiles on fixed intervals
 * and moves the player with an on-screen joystick. Dragging starts when a press first hits a UI
 * element tagged Joystick and lasts until the mouse is released. The joystick's offset from its
 * rest position sets both direction and speed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UI = UnityEngine.UI;

public class SpaceController : MonoBehaviour
{
    public Transform playerTransform;
    public Transform playerFirePoint;
    public Transform transformJoystick;

    public UnityEngine.UI.GraphicRaycaster uiRaycaster;
    public EventSystem uiEventSystem;

    public float joystickDistance = 128;
    public float fireRate = 0.5f;
    public float enemyRate = 1;
    public float playerSpeed;

    private bool joystickClicked;

    public GameObject prefabProjectile;
    public GameObject prefabEnemy;

    private float fireTimer;
    private float enemyTimer;
    public Transform[] enemySpawns;
    // Update is called once per frame
    void Update()
    {
        enemyTimer += UnityEngine.Time.deltaTime;
        
        if (enemyTimer >= enemyRate)
        {
            // Subtracting the rate instead of resetting keeps the leftover time, so the interval
            // stays even. At most one enemy spawns per frame, however long the frame.
            enemyTimer -= enemyRate;

            int randPos = UnityEngine.Random.Range(0, enemySpawns.Length);
            // Enemies spawn at a random point from enemySpawns, rotated 90 degrees about z.
            UnityEngine.Object.Instantiate(prefabEnemy, enemySpawns[randPos].transform.position,
                UnityEngine.Quaternion.Euler(0, 0, 90));
        }

        fireTimer += UnityEngine.Time.deltaTime;

        if (fireTimer >= fireRate)
        {
            fireTimer -= fireRate;

            UnityEngine.Object.Instantiate(prefabProjectile, playerFirePoint.position, UnityEngine.Quaternion.identity);
        }

        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            PointerEventData eventData = new PointerEventData(uiEventSystem);
            eventData.position = UnityEngine.Input.mousePosition;

            List<RaycastResult> results = new List<RaycastResult>();
            uiRaycaster.Raycast(eventData, results);

            if (results.Count > 0)
            {
                // Only the topmost UI hit is checked, so a graphic drawn over the joystick blocks
                // the drag.
                if (results[0].gameObject.CompareTag("Joystick"))
                {
                    joystickClicked = true;
                }
            }
        }

        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            joystickClicked = false;
        }

        if (joystickClicked)
        {
            transformJoystick.position = UnityEngine.Input.mousePosition;
            // Keeps the knob within joystickDistance of its rest position: with 128, an offset of
            // (200, 0) becomes (128, 0).
            transformJoystick.localPosition = transformJoystick.localPosition.normalized * 
                                              Mathf.Min(joystickDistance, transformJoystick.localPosition.magnitude);
        }
        else
        {
            transformJoystick.localPosition = Vector3.zero;
        }

        if (transformJoystick.localPosition.magnitude > 0)
        {
            Vector3 pos = playerTransform.position;
            // Full deflection moves the player at playerSpeed units per second, and 64 of 128
            // moves at half speed. The position is then held within x -10 to 10 and y -7 to 7.
            pos += transformJoystick.localPosition / joystickDistance * UnityEngine.Time.deltaTime * playerSpeed;

            pos.x = Mathf.Clamp(pos.x, -10, 10);
            pos.y = Mathf.Clamp(pos.y, -7, 7);

            playerTransform.position = pos;
        }
    }
}
