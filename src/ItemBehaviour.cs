/*
 * Base behaviour for a touch-driven item: OnTouch stores the touch and switches to Dragging,
 * CancelInteraction drops the touch, resets the timer and switches to Returning, and Start records
 * the starting world position.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBehaviour : MonoBehaviour
{
    public ItemState state;
    public Image img;
    [HideInInspector]
    public DorvaraTouch touch;
    [HideInInspector]
    public Vector3 initialPos;
    [HideInInspector]
    public bool dragging;
    [HideInInspector]
    public float timer;

    public virtual void Start()
    {
        initialPos = transform.position;
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void CancelInteraction()
    {
        state = ItemState.Returning;
        timer = 0;
        touch = null;
    }

    public virtual void OnTouch(DorvaraTouch _touch)
    {
        // The touch stays referenced until CancelInteraction sets it back to null.
        touch = _touch;
        state = ItemState.Dragging;
    }
}
