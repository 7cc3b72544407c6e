/*
 * Pans the camera while the button is held. OnTouch stores the touch, and Update moves the camera
 * by speed per second until that touch reports Ended; the Ended frame still pans once.
 */
using CalneNor;
using UnityEngine;

public class NavBtn : MonoBehaviour
{
    #region Fields
    public float speed;
    
    private DorvaraTouch touch;
    #endregion
    
    #region Methods
    private void Update() 
    {
        if (touch != null)
        {
            World.instance.camMovement.MovePosition(speed * Time.deltaTime);
            if (touch.touch.phase == TouchPhase.Ended)
                touch = null;
        }
    }

    public void OnTouch(DorvaraTouch _touch)
    {
        touch = _touch;
    }
    #endregion
}
