/*
 * Milk bottle the player drags onto hungry babies. It has two state machines that run one after
 * the other in Update. showState controls visibility, including a delayed first appearance with a
 * one-time attention animation that is recorded in saved data. state handles the drag: it finds a
 * baby under the bottle, directly or through its thought bubble, and feeds it if it is Hungry.
 * Feeding happens either when the finger lifts or after the bottle has hovered over a baby for
 * half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using CalneNor;

public class ItemMilkBottle : ItemBehaviour
{
    public string TagFilter = "";
    private AnimalBabyBehaviour animalBaby;
    public AnimationClip attentionAnim;
    public Animator animator;
    public float delay = 4;
    public float delayTimer;
    private ShowState showState;
    public Image image;
    private Vector3 touchOffset;
    private float holdTimer;

    private void Awake()
    {
        // The attention animation must not play until the tutorial asks for it; Start and OnTouch
        // also keep the animator off.
        animator.enabled = false;
    }

    public override void Start()
    {
        base.Start();
        image.enabled = false;
        animator.enabled = false;
        showState = ShowState.Hide;
        transform.position = initialPos;
    }

    public override void OnTouch(DorvaraTouch _touch)
    {
        // Grabbing the bottle cancels any running attention animation so the Animator doesn't
        // fight the drag position.
        animator.StopPlayback();
        animator.enabled = false;
        touchOffset = transform.position - _touch.screenPos;
        SoundController.instance.PlaySound(Sounds.Pop);
        base.OnTouch(_touch);
    }

    public void PlayAttentionAnim()
    {
        animator.enabled = true;
        animator.Play(attentionAnim.name);
    }

    public void PlayAttentionEffect()
    {
        Instantiate(World.instance.prefabStarExplode, World.instance.gameCamera.ScreenToWorldPoint(transform.position) + Vector3.forward * 5, Quaternion.identity, World.instance.gameCamera.transform);
    }

    public void Hide()
    {
        showState = ShowState.Hide;
        image.enabled = false;
    }

    public void Show()
    {

        showState = ShowState.Show;
        image.enabled = true;
        gameObject.SetActive(true);
        ShowTutorial();
    }

    void ShowTutorial()
    {
        // The saved flag makes the animation, star burst and sound happen only the first time the
        // bottle is ever shown.
        if (SavedData.GetInt("Tutorial_show_milk_bottle", 0) != 1)
        {
            PlayAttentionAnim();
            PlayAttentionEffect();
            SoundController.instance.PlaySound(Sounds.BoxOpen);
            SavedData.SetInt("Tutorial_show_milk_bottle", 1);
        }
    }

    /// <summary>
    /// Before the tutorial flag is set, the bottle appears only after `delay` seconds, counted in
    /// Update. After that it shows at once.
    /// </summary>
    public void ShowWithDelay()
    {
        if (SavedData.GetInt("Tutorial_show_milk_bottle", 0) == 0)
        {
            showState = ShowState.Delay;
        }
        else
        {
            Show();
        }
    }

    public override void Update()
    {
        switch (showState)
        {
            case ShowState.Delay:
                delayTimer += Time.deltaTime;
                if (delayTimer >= delay)
                {
                    // Show sets showState to Show, so this branch fires only once per delay.
                    Show();
                }
                break;
        }
        switch (state)
        {

            case ItemState.Dragging:

                transform.position = touch.screenPos + touchOffset;

                Collider2D[] colliders = Physics2D.OverlapBoxAll(World.instance.gameCamera.ScreenToWorldPoint(transform.position), Vector2.one * 1f, 0);
                // Reset every frame so a baby found on an earlier frame can't be fed once the
                // bottle has moved away from it.
                animalBaby = null;
                int l = colliders.Length;
                for (int i = 0; i < l; i++)
                {
                    Collider2D col = colliders[i];
                    if (col != null)
                    {
                        // A baby is found either on the collider itself or through Touchable. A
                        // MindBubble collider stands in for its baby, so dropping on the thought
                        // bubble also works.
                        if (col.gameObject.CompareTag(TagFilter))
                        {
                            animalBaby = col.GetComponent<AnimalBabyBehaviour>();
                            if (animalBaby == null)
                            {
                                animalBaby = col.GetComponent<Touchable>().animalBabyBehaviour;
                            }
                            break;
                        }
                        else if (col.gameObject.CompareTag("MindBubble"))
                        {
                            animalBaby = col.GetComponent<MindBubble>().animalBaby;
                            break;
                        }
                    }
                }

                if (animalBaby == null)
                {
                    // Hover time only counts while a baby stays under the bottle; leaving it
                    // starts the count from zero.
                    holdTimer = 0;
                }

                // Example: holding the bottle over a baby for 0.5 s feeds it without lifting the
                // finger. A non-hungry baby just makes the bottle return.
                if (touch.touch.phase == TouchPhase.Ended || holdTimer >= 0.5f)
                {
                    if (animalBaby != null && animalBaby.status == AnimalBabyStatus.Hungry)
                    {
                        animalBaby.ChangeStatus(AnimalBabyStatus.Eat);
                        // After feeding, the bottle is placed at initialPos before Returning
                        // begins, so the return glide has no distance to cover and only runs its
                        // one-second timer.
                        transform.position = initialPos;
                    }
                    state = ItemState.Returning;
                    timer = 0;
                    touch = null;
                }
                else
                {
                    if (animalBaby != null)
                    {
                        holdTimer += Time.deltaTime;
                    }
                }
                break;

            case ItemState.Returning:
                timer += Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, initialPos, timer);
                if (timer > 1)
                {
                    timer = 0;
                    state = ItemState.None;
                }
                break;
        }
    }
}
