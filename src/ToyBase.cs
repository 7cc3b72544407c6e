/*
 * Drives a toy that an animal can hop into and out of, as a per-frame state machine: Empty,
 * Equipping, Equipped, Removing, Removed, then Empty again. A collision with an eligible animal
 * calls EquipToy, which hands off to BeginEquip. Update then steps Equiping each frame until
 * EndEquip, counts the stay in EquipedUpdate until BeginRemove, steps Removing until EndRemove,
 * and RemovedUpdate returns the toy to Empty on the next frame. Both the jump in and the jump out
 * run a smaller Start, InAir, End sequence that waits on a Spine squat track around a parabolic
 * arc from AnimateFromTo. Subclasses override the virtual steps to add toy-specific behaviour.
 */
using UnityEngine;

public class ToyBase : MonoBehaviour
{
    public virtual void Awake()
    {
        state = ToyState.Empty;
        jumpState = AnimalJumpState.InAir;
    }

    public ToyType toy_type;

    public Transform toySnapPosition;

    public float jumpSpeed = 1f, jumpHeight = 2f;

    /// <summary>
    /// Progress of the current arc, from 0 at take-off to 1 or more on landing; the jump in and the
    /// jump out share it.
    /// </summary>
    private float jumpTime = 0;
    /// <summary>
    /// Arc origin read by AnimateFromTo, captured when a jump in or out begins.
    /// </summary>
    private Vector3 startPos;
    public bool freezeRotation;

    public ToyState state;
    /// <summary>
    /// Auto when the animal came in on its own, Force when it was in GetBackUp at equip time;
    /// subclasses branch on it.
    /// </summary>
    public EquipType equipType;
    /// <summary>
    /// Seconds an animal stays Equipped before EquipedUpdate starts the jump out.
    /// </summary>
    public float timeInToy = 5f;

    public float equipedTimer;

    float animPhase = 0;
    [HideInInspector]
    public float coolDownTimer;
    public int zOrderInToy = 2;
    /// <summary>
    /// Ground point under where the animal stood when the jump in began; the jump out lands here.
    /// </summary>
    public Vector3 beginPos;
    [HideInInspector]
    public AnimalBehaviour animal;
    [HideInInspector]
    public GameObject animalGameObject, spineObject;
    [HideInInspector]
    public int clickCounter;

    /// <summary>
    /// When false, the jump in starts no landing squat, so EndEquip follows the arc straight away.
    /// </summary>
    public bool playEquipLand = true;
    public float coolDownTime = 5f;

    public float smoothTime;
    private Vector3 smoothVelocity;
    private float smoothAngleVelocity;
    public SpineAnimationsController animController;
    public Animator animator;
    public Collider myCollider;

    /// <summary>
    /// Phase within the current jump in or out; it only matters in the Equipping and Removing
    /// states.
    /// </summary>
    AnimalJumpState jumpState;

    private DorvaraTouch hoverTouch;
    private bool hoveringTouch;
    public HoverFeedback hoverFeedback;

    public virtual void BeginToyAnimation()
    {

    }
    public virtual void StopToyAnimation()
    {

    }

    [HideInInspector]
    public Spine.TrackEntry animationTrack;
    [HideInInspector]
    public bool jump;
    /// <summary>
    /// Accepts an animal only while the toy is Empty and the animal reports it can interact and may
    /// use this object; otherwise nothing changes. An animal in GetBackUp is equipped as Force,
    /// with no take-off squat.
    /// </summary>
    public void EquipToy(AnimalBehaviour animal, bool selfEquipped = false)
    {
        if (state == ToyState.Empty && animal != null && animal.CanInteract() && animal.CanUseObject(gameObject))
        {
            this.animal = animal;
            equipType = EquipType.Auto;
            if (animal.state == AnimalState.GetBackUp)
            {
                equipType = EquipType.Force;
                jump = false;
            }
            // The animal is told first, then BeginEquip runs, which relies on this.animal being
            // set just above.
            animal.UseToy(this);
            BeginEquip(animal.gameObject);


        }
    }
    /// <summary>
    /// Starts the jump in. It expects the animal field to be set already, because it reads
    /// animal.animList.
    /// </summary>
    public virtual void BeginEquip(GameObject obj)
    {
        animPhase = 0;
        animalGameObject = obj;
        animalGameObject.transform.rotation = Quaternion.identity;
        // Kinematic so physics does not fight the scripted arc; EndRemove restores it.
        animalGameObject.GetComponent<Rigidbody>().isKinematic = true;
        animalGameObject.GetComponent<AnimalBehaviour>().activeToy = this;

        beginPos = obj.transform.position;
        // Y is replaced with the ground height for this depth, so the jump out lands on the ground
        // rather than where the animal was.
        beginPos.y = World.instance.GetYFromZ(beginPos.z);

        startPos = animalGameObject.transform.position;
        jumpTime = 0;
        jumpState = AnimalJumpState.Start;
        animal.animList.TrackMovement.setTimeScale(2);
        // When jump is false, no squat starts here, and the Start phase moves to InAir on the
        // first frame that animationTrack is null.
        if (jump)
        {
            animationTrack = animal.animController.PlayAni(animal.animList.Squat, false);
            jumpState = AnimalJumpState.Start;
        }

        state = ToyState.Equipping;

        // Hovering stays off for the whole stay; EndRemove turns it back on.
        if(hoverFeedback!=null)
        {
            hoverFeedback.canHover=false;
        }
    }
    /// <summary>
    /// Hook called once, on the frame the jump-in arc lands.
    /// </summary>
    public virtual void JumpEnded()
    {

    }
    /// <summary>
    /// Advances the jump in by one frame. Start waits for the take-off squat, InAir moves along the
    /// arc to toySnapPosition, and End waits for the landing squat before calling EndEquip.
    /// </summary>
    public void Equiping()
    {
        switch (jumpState)
        {
            case AnimalJumpState.Start:
                {
                    if (animationTrack != null)
                    {
                        if (animationTrack.IsComplete)
                        {
                            animal.animController.PlayAni(animal.animList.InTheAir, true);
                            animationTrack = null;
                            jumpState = AnimalJumpState.InAir;
                        }
                    }
                    else
                    {
                        animal.animController.PlayAni(animal.animList.InTheAir, true);
                        jumpState = AnimalJumpState.InAir;
                    }

                    break;
                }
            case AnimalJumpState.InAir:
                {
                    Vector3 finalPos = toySnapPosition.position;

                    // The landing squat starts at 85% of the arc. At 60 fps jumpTime grows by
                    // 0.025 per frame, so that is about 6 frames before touchdown.
                    if (playEquipLand && animationTrack == null && jumpTime >= 0.85f)
                    {
                        animationTrack = animal.animController.PlayAni(animal.animList.Squat, false);

                    }
                    if (AnimateFromTo(animalGameObject.transform.position, finalPos, toySnapPosition.eulerAngles.z))
                    {
                        // Snaps exactly onto the target, whatever the last arc step produced.
                        animalGameObject.transform.position = finalPos;
                        jumpState = AnimalJumpState.End;
                        JumpEnded();
                    }
                    break;
                }
            case AnimalJumpState.End:
                if (animationTrack != null)
                {
                    if (animationTrack.IsComplete)
                    {
                        animationTrack = null;
                        EndEquip();
                    }
                }
                else
                {
                    EndEquip();
                }

                break;
        }


    }

    /// <summary>
    /// Moves the animal one frame along the arc from the stored startPos toward _endPos and eases
    /// its z angle toward rotation; returns true once jumpTime reaches 1. It never resets jumpTime,
    /// so callers set it to 0 before each jump. At 1.5 per second a full arc lasts about 0.67 s.
    /// The jump sound plays only while jumpTime is still 0, and the drop sound on the landing
    /// frame.
    /// </summary>
    public bool AnimateFromTo(Vector3 _startPos, Vector3 _endPos, float rotation = 0)
    {

        if (freezeRotation)
            rotation = 0;
        if (jumpTime <= 0)
            SoundController.instance.PlaySound(Sounds.AnimalJump, 2, true, transform.position.x);

        jumpTime += Time.deltaTime * 1.5f;

        animalGameObject.transform.position = World.Parabola(startPos, _endPos, jumpHeight, jumpTime);
        animalGameObject.transform.eulerAngles = Vector3.forward * Mathf.SmoothDampAngle(
            animalGameObject.transform.eulerAngles.z,
            rotation,
            ref smoothAngleVelocity, smoothTime);

        if (jumpTime >= 1)
            SoundController.instance.PlaySound(Sounds.AnimalDrop, 1, true, transform.position.x);
        return jumpTime >= 1;
    }

    /// <summary>
    /// Finishes the jump in: turns off the hover collider, plays a random click emotion followed by
    /// Neutral, sets Idle, and marks the toy Equipped.
    /// </summary>
    public virtual void EndEquip()
    {
        if (hoverFeedback != null)
            hoverFeedback.GetComponent<Collider2D>().enabled = false;
        animal.animController.PlayRandomAni(animal.animList.actionClickEmotions, false);
        animal.animController.AddToPlaySequence(animal.animList.Neutral, true);


        animal.animController.PlayAni(animal.animList.Idle, true);
        state = ToyState.Equipped;
    }
    /// <summary>
    /// Starts the jump out from wherever the animal is now, always with a squat. The jump flag
    /// decides whether InAir waits for that squat to finish.
    /// </summary>
    public virtual void BeginRemove()
    {
        animPhase = 0;
        // Clears the emotion and movement tracks so nothing from the stay plays over the squat.
        animal.animController.ResetTrack(animal.animList.TrackEmotion);
        animal.animController.ResetTrack(animal.animList.TrackMovement);

        animationTrack = animal.animController.PlayAni(animal.animList.Squat, false);

        startPos = animalGameObject.transform.position;

        jumpTime = 0;

        if (jump)
        {
            jumpState = AnimalJumpState.Start;
        }
        else
        {
            jumpState = AnimalJumpState.InAir;
        }

        state = ToyState.Removing;

    }
    /// <summary>
    /// Advances the jump out by one frame, like Equiping, but heading to beginPos with no target
    /// rotation and ignoring playEquipLand.
    /// </summary>
    public virtual void Removing()
    {
        switch (jumpState)
        {
            case AnimalJumpState.Start:
                {
                    if (animationTrack != null)
                    {
                        if (animationTrack.IsComplete)
                        {
                            jumpState = AnimalJumpState.InAir;
                            animal.animController.PlayAni(animal.animList.InTheAir, true);
                            animationTrack = null;
                        }
                    }
                    else
                    {
                        jumpState = AnimalJumpState.InAir;
                        animal.animController.PlayAni(animal.animList.InTheAir, true);
                    }

                    break;
                }
            case AnimalJumpState.InAir:
                {
                    // If InAir was entered without waiting, animationTrack still holds the
                    // take-off squat. In that case no landing squat starts, and End waits on the
                    // take-off squat instead.
                    if (animationTrack == null && jumpTime >= 0.85f)
                    {
                        animationTrack = animal.animController.PlayAni(animal.animList.Squat, false);

                    }
                    if (AnimateFromTo(animalGameObject.transform.position, beginPos))
                    {
                        animalGameObject.transform.position = beginPos;
                        jumpState = AnimalJumpState.End;

                    }


                    break;
                }
            case AnimalJumpState.End:
                if (animationTrack != null)
                {
                    if (animationTrack.IsComplete)
                    {
                        animationTrack = null;
                        EndRemove();
                        jumpState = AnimalJumpState.InAir;
                    }
                }
                else
                {
                    EndRemove();
                    jumpState = AnimalJumpState.InAir;
                }
                break;
        }


    }

    /// <summary>
    /// Hands the animal back to physics. It is set Walking with its cooldown started for this toy,
    /// and its collider, gravity and non-kinematic body are restored. Both references are then
    /// cleared, so a Removed toy holds no animal.
    /// </summary>
    public virtual void EndRemove()
    {

        if (hoverFeedback != null)
            hoverFeedback.GetComponent<Collider2D>().enabled = true;

        jump = false;
        state = ToyState.Removed;

        // The animal is fetched again from the object, so the null check below covers an object
        // that has no AnimalBehaviour.
        animal = animalGameObject.GetComponent<AnimalBehaviour>();
        animalGameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        if (animal != null)
        {
            animal.SetState(AnimalState.Walking);
            animal.coolDownTimer.StartTimer(gameObject);
        }


        animalGameObject.GetComponent<SphereCollider>().enabled = true;
        animalGameObject.GetComponent<Rigidbody>().useGravity = true;
        animalGameObject.GetComponent<Rigidbody>().isKinematic = false;
        animalGameObject = null;
        animal = null;

        if(hoverFeedback!=null)
        {
            hoverFeedback.canHover = true;
        }
    }

    public void SetEmpty()
    {
        state = ToyState.Empty;
    }

    /// <summary>
    /// Counts time spent Equipped. With timeInToy 5, the jump out starts on the first frame at or
    /// past 5 s, and the counter restarts at 0.
    /// </summary>
    public virtual void EquipedUpdate()
    {
        equipedTimer += Time.deltaTime;
        if (equipedTimer >= timeInToy)
        {

            BeginRemove();
            equipedTimer = 0;

        }
    }
    /// <summary>
    /// Removed lasts one frame before the toy accepts a new animal.
    /// </summary>
    public virtual void RemovedUpdate()
    {
        SetEmpty();
    }

    public virtual void Update()
    {
        switch (state)
        {
            case ToyState.Equipping:
                Equiping();
                break;
            case ToyState.Equipped:
                EquipedUpdate();
                break;
            case ToyState.Removed:
                RemovedUpdate();
                break;
            case ToyState.Removing:
                Removing();
                break;
        }


    }

    /// <summary>
    /// With an animal inside, a touch only spawns the interaction effect 0.6 units above it; on an
    /// empty toy the touch goes to the hover feedback.
    /// </summary>
    public virtual void OnTouch(DorvaraTouch _touch)
    {
        if (animal != null)
        {
            var fx = Instantiate(World.instance.toyInteractFX);
            var position = animal.transform.position;
            position.y += 0.6f;
            fx.transform.position = position;
        }
        else if (hoverFeedback != null)
        {
            hoverFeedback.hoverTouch = _touch;
            hoverFeedback.hovering = true;
            hoverFeedback.hoveringTouch = true;
        }

    }

    /// <summary>
    /// Auto-equips an animal that bumps into an empty toy, unless it is already in a toy or pod,
    /// waiting for food, being dragged, or moving from a strong swipe.
    /// </summary>
    public void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.GetComponent<AnimalBehaviour>() != null)
        {

            if (other.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.InToy || other.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.InPod || other.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.WaitingForFood || other.gameObject.GetComponent<AnimalBehaviour>().interact_type == InteractionTypes.StrongSwipe || other.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.Dragging)
                return;
            if (state != ToyState.Empty)
                return;
            // An animal that is getting back up is taken in without the take-off squat.
            if (other.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.GetBackUp)
            {
                jump = false;
            }
            else
            {
                jump = true;
            }
            EquipToy(other.gameObject.GetComponent<AnimalBehaviour>(), true);




        }
    }

    /// <summary>
    /// Uses the same filter as OnCollisionEnter, so an animal still resting against the toy is
    /// picked up once the toy becomes Empty or the animal leaves an excluded state.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {

        if (collision.gameObject.GetComponent<AnimalBehaviour>() != null)
        {
            if (collision.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.InToy || collision.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.InPod || collision.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.WaitingForFood || collision.gameObject.GetComponent<AnimalBehaviour>().state == AnimalState.Dragging || collision.gameObject.GetComponent<AnimalBehaviour>().interact_type == InteractionTypes.StrongSwipe)
                return;

            if (state != ToyState.Empty)
                return;

            {

                // Set unconditionally here; EquipToy clears it again for an animal in GetBackUp.
                jump = true;

                EquipToy(collision.gameObject.GetComponent<AnimalBehaviour>(), true);
            }
        }


    }
}
