/*
 * Thought bubble above an animal or baby. Show and ShowEmoji pick an icon and mark the bubble
 * shown, and Hide marks it hidden. Every frame, Update eases the scale toward full or zero size,
 * so opening and closing are animated rather than instant. The bubble type chosen from the icon
 * index decides whether it pulsates (GrowUp) and whether it closes itself after a timeout
 * (Communicate and AdultFeed).
 */
using UnityEngine;

public class MindBubble : MonoBehaviour
{
    #region Properties
    public Sprite[] icons;
    public Sprite[] communicateIcons;
    public SpriteRenderer iconPlaceholder;
    public GameObject goPostcard;

    public float displayTime;
    private float displayTimer;
    /// <summary>
    /// Timeout for the current showing: the caller's value, or displayTime when the caller passes
    /// 0.
    /// </summary>
    private float customTime;
    public MindBubbleType bubleType;
    private MindBubbleState state;
    private MindBubbleDisplayState displayState;

    private float scale;
    public float smoothTime = 0.2f;
    private float velocity;
    public float maxScale = 2f;
    public float pulsateScale = 0.25f;
    public float pulsateFrequency = 4f;
    public AnimalBabyBehaviour animalBaby;
    public AnimalBehaviour animal;
    public BoxCollider2D myCollider;
    /// <summary>
    /// Size, in sprite pixels, that ShowEmoji fits the longer side of an icon to.
    /// </summary>
    private const float CONST_MAX_SIZE = 90f;
    #endregion

    #region                         
    void Start()
    {
        // A Show that came before Start is kept; otherwise the bubble starts out hidden.
        if (displayState != MindBubbleDisplayState.Show)
            Hide();
    }

    private void Awake() {
        // Starts at zero scale, so the first Show grows the bubble from nothing.
        transform.localScale = Vector3.zero;
    }

    public void ShowEmoji(int _state, float _customTime = 0f)
    {
        customTime = displayTime;
        if (_customTime != 0f)
            customTime = _customTime;
        displayTimer = 0f;
        SetImage(communicateIcons[_state]);
        bubleType = MindBubbleType.Communicate;
        displayState = MindBubbleDisplayState.Show;
    }
    
    /// <summary>
    /// Uses the smaller of the two ratios. For example, a 180×90 sprite gets min(1, 0.5) = 0.5 and
    /// shows as 90×45. The local scale is reset to one first, so the factor does not build up over
    /// repeated calls.
    /// </summary>
    void SetImage(Sprite _sprite)
    {
        float scaleHeight = CONST_MAX_SIZE / _sprite.rect.height;
        float scaleWidth = CONST_MAX_SIZE / _sprite.rect.width;
        float scale = scaleHeight;
        if (scaleHeight > scaleWidth)
            scale = scaleWidth;

        iconPlaceholder.sprite = _sprite;
        iconPlaceholder.transform.localScale = Vector2.one;
        iconPlaceholder.transform.localScale = new Vector2(iconPlaceholder.transform.localScale.x * scale,
            iconPlaceholder.transform.localScale.y * scale);
    }
    
    public void Show(int _state, float _customTime = 0f, bool postcard = false)
    {
        customTime = displayTime;
        if (_customTime != 0f)
            customTime = _customTime;
        displayTimer = 0f;
        // Unlike ShowEmoji, this path skips SetImage, so the icon keeps whatever scale the
        // placeholder already has.
        iconPlaceholder.sprite = icons[_state];
        iconPlaceholder.gameObject.SetActive(!postcard);
        
        // The postcard replaces the icon. It is switched, and its sound played, only when an
        // animal is assigned to this bubble.
        if (animal != null)
        {
            goPostcard.SetActive(postcard);
            if (postcard)
                SoundController.instance.PlaySound(Sounds.AnimalYaaYY);
        }

        SetBubbleType(_state);
        displayState = MindBubbleDisplayState.Show;
    }

    /// <summary>
    /// Index 2, and any index above 6, leave the previous bubble type in place.
    /// </summary>
    void SetBubbleType(int _state)
    {
        switch(_state)
        {
            case (int)MindBubbleState.BabyEat:
                bubleType = MindBubbleType.Feed;
                break;
            case (int)MindBubbleState.AdultEat:
                bubleType = MindBubbleType.AdultFeed;
                break;
            case (int)MindBubbleState.Growup:
                bubleType = MindBubbleType.GrowUp;
                break;
            case (int)MindBubbleState.Love:
            case (int)MindBubbleState.Heart:
            case (int)MindBubbleState.Happy:
                bubleType = MindBubbleType.Communicate;
                break;
        }
    }

    public void OnTouch(DorvaraTouch _touch)
    {
        if (animalBaby != null)
            animalBaby.OnTouch(_touch);
    }

    public void Hide()
    {
        displayState = MindBubbleDisplayState.Hide;
        displayTimer = 0f;
    }

    public bool IsShowing() { return displayState == MindBubbleDisplayState.Show;}

    public bool CanGrowUp() { return bubleType == MindBubbleType.GrowUp;}

    void Update()
    {
        // Only GrowUp bubbles pulse. For example, with maxScale 2 and pulsateScale 0.25 the target
        // swings between 1.75 and 2.25.
        float pulsate =
            (bubleType == MindBubbleType.GrowUp ? Mathf.Sin(Time.time * pulsateFrequency) : 0) * pulsateScale;

        float desiredScale = displayState == MindBubbleDisplayState.Show ? maxScale + pulsate : 0;
        // The collider is on only while the bubble is shown, so a hidden bubble takes no taps even
        // while it is still shrinking.
        myCollider.enabled = displayState == MindBubbleDisplayState.Show;

        scale = Mathf.SmoothDamp(scale, desiredScale, ref velocity, smoothTime);
        transform.localScale = Vector3.one * scale;

        if (displayState != MindBubbleDisplayState.Show)
            return;

        // Feed and GrowUp bubbles have no timeout and stay until Hide is called.
        switch(bubleType)
        {
            case MindBubbleType.Communicate:
                displayTimer += Time.deltaTime;
                if (displayTimer >= customTime)
                {
                    Hide();
                }
                break;
            case MindBubbleType.AdultFeed:
                displayTimer += Time.deltaTime;
                if (displayTimer >= customTime)
                {
                    Hide();
                }
                break;
        }
    }
    #endregion
}
