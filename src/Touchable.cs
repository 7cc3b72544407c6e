/*
 * Marks a collider object with a TouchableTypes value and a reference to the component that should
 * receive its taps. Touch switches on the type and forwards the DorvaraTouch to that component's
 * OnTouch, except for Trash, CoinsBar and Timer, which it handles itself through World. Start
 * removes None-typed objects and disables seat colliders that lack a linked toy. Update recomputes
 * the collider state for beds every frame.
 */
using UnityEngine;

public class Touchable : MonoBehaviour
{
    public TouchableTypes type;
    public AnimalBehaviour animalBehaviour;
    public AnimalBabyBehaviour animalBabyBehaviour;
    public ItemBehaviour itemBehaviour;
    public Button button;
    public ToyBase toy;
    public ToyBox box;
    public ToySeesaw seesaw;
    public ToyOwl owl;
    public ToyBallPit ballPit;
    public BallPitSeat ballPitSeat;
    public Giftbox giftBox;
    public NavBtn navigation;
    public BedBehaviour bed;
    public SeesawSeat seesawSeat;
    public Machine machine;
    public DecorateObject decorateObject;
    public ToyBall ball;
    public int giftCoinsAmount;
    public Collider2D myCollider;
    public TrashData trashData;
    public Timer timer;
    public MindBubble mindBubble;
    public BasketballCannon basketballCannon;
    public PostcardStamp hatDecorationItem;
    public PostcardSticker hatDecorationButton;
    public int noteIndex = 0;
    // Start is called before the first frame update
    void Start()
    {
        if (type == TouchableTypes.None)
        {
            // Destroys the whole GameObject, not just this component.
            Destroy(gameObject);
        }
        if (type == TouchableTypes.DecorateObject)
        {
            myCollider.enabled = true;
        }
        if (type == TouchableTypes.BallPitSeat)
        {
            // A ball-pit seat with no pit linked never receives taps, because its collider is
            // switched off.
            if (ballPitSeat.ballPit == null)
            {
                myCollider.enabled = false;
            }
        }
        if (type == TouchableTypes.SeesawSeat)
        {
            // Seesaw seats follow the same rule as ball-pit seats.
            if (seesawSeat.seesaw == null)
            {
                myCollider.enabled = false;
            }
        }
    }

    private void Update()
    {
        if (type == TouchableTypes.Bed)
        {
            // Beds are tappable only in decorate mode or while an animal is being dragged.
            myCollider.enabled = World.instance.decorateMode || World.instance.isDraggingAnimal;
        }
    }

    public void Touch(DorvaraTouch touch)
    {
        switch (type)
        {
            case TouchableTypes.HatDecorationItem:
                hatDecorationItem.OnTouch(touch);
                break;
            case TouchableTypes.HatDecorationButton:
                hatDecorationButton.OnTouch(touch);
                break;
            case TouchableTypes.BasketballCannon:
                basketballCannon.OnTouch(touch);
                break;
            case TouchableTypes.Animal:
                animalBehaviour.OnTouch(touch);
                break;
            case TouchableTypes.Item:
                itemBehaviour.OnTouch(touch);
                break;
            case TouchableTypes.Ball:
                ball.OnTouch(touch);
                break;
            case TouchableTypes.Owl:
                owl.OnTouch(touch);
                break;
            case TouchableTypes.Box:
                box.OnTouch(touch);
                break;
            case TouchableTypes.Button:
                button.OnTouch(touch);
                break;
            case TouchableTypes.AnimalBaby:
                animalBabyBehaviour.OnTouch(touch);
                break;
            case TouchableTypes.Trash:
                // Trash pays out its coins at its own position, plays a paper sound for types 1
                // and 6 and a wet sound for any other type, and is removed from World's list,
                // which is then saved so the stored list no longer contains it.
                World.coinsBar.AddCoins(trashData.coinAmount, transform.position);
                
                if (trashData.type == 1 || trashData.type == 6)
                {
                    SoundController.instance.PlaySound(Sounds.PickUpPaperTrash);
                }else{
                    SoundController.instance.PlaySound(Sounds.PickUpWetTrash);
                }

                World.instance.listTrash.list.Remove(trashData);
                World.instance.SaveTrash();
                //FX
                GameObject poof = Instantiate(World.instance.poofFX);
                // The poof is placed before the Destroy call, and Destroy only takes effect at the
                // end of the frame.
                poof.transform.position = gameObject.transform.position;
                Destroy(gameObject);
                break;
            case TouchableTypes.Seesaw:
                seesaw.OnTouch(touch);
                break;
            case TouchableTypes.SeesawSeat:
                seesawSeat.OnTouch(touch);
                break;
            case TouchableTypes.BallPit:
                ballPit.OnTouch(touch);
                break;
            case TouchableTypes.BallPitSeat:
                ballPitSeat.OnTouch(touch);
                break;
            case TouchableTypes.Toy:
                toy.OnTouch(touch);
                break;
            case TouchableTypes.MindBubble:
                mindBubble.OnTouch(touch);
                break;
            case TouchableTypes.Navigation:
                navigation.OnTouch(touch);
                break;
            case TouchableTypes.DecorateObject:
                decorateObject.OnTouch(touch);
                break;
            case TouchableTypes.GiftBox:
                giftBox.Touched();
                break;
            case TouchableTypes.CoinsBar:
                World.instance.OpenWatchAdGetCoinsPopUp();
                break;
            // A matching-machine timer opens the skip popup only while the machine exists and is
            // working. The baby check runs regardless, so a single tap can open both popups.
            case TouchableTypes.Timer:
                //rewards
                if (timer.matchingTimer)
                {
                    if (World.instance.machine != null)
                    {
                        if (World.instance.machine.working)
                        {
                            World.instance.CreatePopup(Popups.AdToSkipMatching, null, World.instance.machine);
                        }
                    }
                }
                // GetComponentInParent searches the timer itself and its ancestors. Because
                // Timer.Awake moved the timer up one level, the search starts from its former
                // grandparent.
                AnimalBabyBehaviour baby = timer.GetComponentInParent<AnimalBabyBehaviour>();
                if (baby != null)
                {
                    World.instance.OpenWatchAdToSpeedUpPopUp(baby);
                }

                break;
            case TouchableTypes.MatchingMachine:
                machine.OnTouch(touch);
                break;
            case TouchableTypes.Bed:
                break;
            case TouchableTypes.None:
                break;
            default:
                break;
        }
    }
}
