/*
 * Scales a pop-up from zero to full size and hides it, driven by a state value that Update reads
 * every frame. Show sets BeginShow, resets the scale and activates the object; Update then eases
 * the scale toward 1 and marks the pop-up Active. Hide only sets BeginHide, and the next Update
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBase : MonoBehaviour
{
    public PopupState state;
    public PopupState defaultState = PopupState.BeginHide;

    [HideInInspector]
    public float scale; 
    [HideInInspector]
    public float smoothTime = 0.1f;
    [HideInInspector]
    public float velocity;

    void Awake()
    {
    }


    public virtual void Start()
    {
        // Each start discards any earlier state and applies defaultState.
        state = defaultState;
        if (state == PopupState.BeginHide)
        {
            Hide();
        }
        else if (state == PopupState.BeginShow)
        {
            Show();
        }
    }
     
    public virtual void Init()
    {
    }

    public virtual void Hide()
    {
        state = PopupState.BeginHide;
    }

    public virtual void Show()
    {
        state = PopupState.BeginShow;
        scale = 0;
        // One easing step is applied at once, so the first visible frame is not drawn at zero
        // scale.
        scale = Mathf.SmoothDamp(scale, 1, ref velocity, smoothTime);
        this.transform.localScale = Vector3.one * scale;
        this.gameObject.SetActive(true);
    }

    public virtual void Update()
    {
        switch (state)
        {
            case PopupState.BeginShow:
                scale = Mathf.SmoothDamp(scale, 1, ref velocity, smoothTime);
                this.transform.localScale = Vector3.one * scale;

                // The pop-up stays in BeginShow, still easing, until the scale reaches 1.
                if (scale >= 1.0f)
                {
                    state = PopupState.Active;
                }
                break;
            case PopupState.BeginHide:
                // After deactivation Update stops running until Show reactivates the object.
                state = PopupState.Inactive;
                this.gameObject.SetActive(false);
                break;
            case PopupState.Active:
                break;
            case PopupState.Inactive:
                break;
        }
    }
}
