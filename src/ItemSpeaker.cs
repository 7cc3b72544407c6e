/*
 * Speaker item that acts as a button: a touch marks the animated button pressed, fires onClick and
 * plays a click sound; Update releases the press when that touch ends or is cancelled.
 */
using UnityEngine;
using CalneNor;
using UnityEngine.Events;

public class ItemSpeaker : ItemBehaviour
{
    public UnityEvent onClick;
    public UIAnimatedButton btn;
    DorvaraTouch touch;

    /// <summary>
    /// Doesn't call the base OnTouch, so the speaker never enters the drag states other items use.
    /// </summary>
    public override void OnTouch(DorvaraTouch _touch)
    {
        btn.clicked = true;
        onClick.Invoke();
        touch = _touch;
        SoundController.instance.PlaySound(Sounds.ButtonClick);
    }

    void Update()
    {
        if (touch != null)
        {
            if (touch.touch.phase == TouchPhase.Ended || touch.touch.phase == TouchPhase.Canceled)
            {
                btn.clicked = false;
                touch = null;
            }
        }
    }
}
