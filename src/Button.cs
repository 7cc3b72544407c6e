/*
 * OnTouch stores a touch and where it began. Update marks the button clicked when that touch ends
 * within 50 pixels of its start. clicked() reports the click once and resets the button, so a
 * subclass reacts once per tap.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public DorvaraTouch touch;
    public ButtonState state;
    private Vector2 clickPos;

    void Awake()
    {
        state = ButtonState.Neutral;
    }

    public void OnTouch( DorvaraTouch _touch )
    {
        if( _touch == null )
            return;
        touch = _touch;
        clickPos = touch.screenPos;
    }

    public virtual void SetClicked()
    {
        state = ButtonState.Clicked;
        touch = null;
    }
    public bool clicked()
    {
        bool clik = state == ButtonState.Clicked;
        if( clik )
        {
            state = ButtonState.Neutral;
            touch = null;
        }
        return clik;
    }
    public virtual void Update()
    {
        if( touch != null )
        {
            if( touch.touch.phase == TouchPhase.Ended && Vector2.Distance( touch.screenPos, clickPos ) < 50 )
            {
                SetClicked();
            }
        }
    }
}
