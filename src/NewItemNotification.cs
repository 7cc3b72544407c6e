/*
 * Pop-up for a new item. Show sets a sprite fitted to a 100-unit box and grows the object from
 * zero; once fully grown, scaling passes to lerpScale. After enabledTime seconds the pop-up hides
 * itself and a disabledTime cooldown starts. Only at the end of the cooldown does the state return
 * to CanBeEnabled, and pending shop and game notifications are then rechecked.
 */
using CalneNor;
using UnityEngine;
using UnityEngine.UI;

public class NewItemNotification : MonoBehaviour
{
    #region Properties
    public GameObject objGroup;
    public Image placeholder;
    public LerpScale lerpScale;
    private float scale;
    public float smoothTime = 0.2f; 
    public float endScale = 1f;
    private float velocity;
    private NotificationType notificationType;
    public NotificationState state;
    private Sprite sprite;
    private const int CONST_MAX_SIZE = 100;
    public float enabledTimer;
    public float enabledTime = 10f;
    public float disabledTimer;
    public float disabledTime = 60f;
    #endregion

    #region  Buil-In Methods 
    private void Awake() 
    {
        state = NotificationState.CanBeEnabled;    
    }
    #endregion

    #region  Methods
    public void Show(NotificationType _type, Sprite _sprite)
    {
        notificationType = _type;
        sprite = _sprite;
        SetImage();
        ResetScale();
        enabledTimer = 0f;
        state = NotificationState.Enabled;
    }

    void SetImage()
    {
        // Keeps the aspect ratio. For example, a 200×50 sprite gives ratios 0.5 and 2, so 0.5 is
        // used and the size becomes 100×25.
        float scaleHeight = CONST_MAX_SIZE / sprite.rect.height;
        float scaleWidth = CONST_MAX_SIZE / sprite.rect.width;
        float scale = scaleHeight;
        if (scaleHeight > scaleWidth)
            scale = scaleWidth;
        
        placeholder.sprite = sprite;
        placeholder.rectTransform.sizeDelta = new Vector2((int)(sprite.rect.width * scale), (int)(sprite.rect.height * scale));
    }

    public void Hide()
    {
        sprite = null;
        lerpScale.EndLerp();
        state = NotificationState.Disabled;
    }

    public void HidePermanent()
    {
        // Records the shown sprite's name as "notif_<name>" = 1 in SavedData; the cooldown
        // restarts from zero.
        if (placeholder.sprite != null)
            SavedData.SetInt("notif_" + placeholder.sprite.name, 1);
        sprite = null;
        lerpScale.EndLerp();
        disabledTimer = 0f;
        state = NotificationState.Disabled;
    }

    public void ResetScale()
    {
        scale = 0f;
        transform.localScale = Vector3.one * scale;
    }

    void Update()
    {
        switch (state)
        {
            case NotificationState.Disabled:
                // Shrinks toward zero while the cooldown counts up.
                scale = Mathf.SmoothDamp(scale, 0, ref velocity, smoothTime);
                transform.localScale = Vector3.one * scale;
                disabledTimer += Time.deltaTime;
                if (disabledTimer >= disabledTime)
                {
                    state = NotificationState.CanBeEnabled;
                    if (notificationType == NotificationType.NewShopItem)
                        World.instance.shopController.CanPurchaseNewEgg();
                    // After each cooldown, the games notification gets a chance to show if it is
                    // ready.
                    if (World.instance.gamesManager.gamesNotification.state == NotificationState.CanBeEnabled)
                        World.instance.gamesManager.TryShowNotification();
                    disabledTimer = 0f;
                }
                break;
            case NotificationState.Enabled:
                enabledTimer += Time.deltaTime;
                if (enabledTimer >= enabledTime)
                {
                    disabledTimer = 0f;
                    Hide();
                }
                else {
                    // SmoothDamp runs only while lerpScale is idle. Once scale is within 0.01 of
                    // endScale the lerp starts, and this code stops changing the scale.
                    if (lerpScale.lerpState != LerpState.Lerp)
                    {
                        scale = Mathf.SmoothDamp(scale, endScale, ref velocity, smoothTime);
                        transform.localScale = Vector3.one * scale;
                    }

                    if (scale >= (endScale-0.01) &&  lerpScale.lerpState != LerpState.Lerp)
                    {
                        lerpScale.StartLerp();
                    }
                }

                break;
        }
    }
    #endregion
}
