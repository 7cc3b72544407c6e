/*
 * Runs one animal as a state machine over AnimalState, with physics, animation, hunger, growth and
 * trash all keyed to the current state. SetState runs onStateEnd for the old state and
 * onStateStart for the new one, and only then stores it. Update advances the timers and moves
 * between states, and FixedUpdate applies the forces for walking, dragging and settling. The
 * collision and trigger callbacks react to the tags "Bottom", "Bounds", "Animal" and "NoStanding"
 * to land the animal, turn it, or start a meeting with another animal. InitStart needs animalData
 * already set by Init unless forceInit is on, and it must run before Update reads rb or
 * animalData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spine.Unity;
using CalneNor;
using UnityEngine;
using Random = UnityEngine.Random;
using Gizmos = UnityEngine.Gizmos;
using Debug = UnityEngine.Debug;

public class AnimalBehaviour : MonoBehaviour
{
    /// <summary>
    /// Upper limit on the speed an animal keeps when a drag is released; the direction of the throw
    /// is kept and only its length is clamped.
    /// </summary>
    public float maxThrowVelocity = 12.0f;
    /// <summary>
    /// Bounds, in seconds, for the random wait between hunger bubbles while the animal is a baby.
    /// </summary>
    public float minBabyEatTime = 30.0f;
    public float maxBabyEatTime = 90.0f;
    /// <summary>
    /// Number of feedings after which a baby shows the grow-up bubble when it finishes eating.
    /// </summary>
    int babyFeedCount = 3;
    /// <summary>
    /// Bounds, in seconds, for the random wait before an adult gets hungry again.
    /// </summary>
    public float minAdultEatTime = 90.0f;
    public float maxAdultEatTime = 180.0f;
    /// <summary>
    /// Base push for walking; each new walk multiplies it by a random factor from 1 to 2 to get
    /// runForce.
    /// </summary>
    public float moveForce = 1.0f;
    /// <summary>
    /// Rigidbody drag used while grounded; FixedUpdate sets drag to 0 in the air, so throws are not
    /// slowed mid-flight.
    /// </summary>
    public float moveDrag = 5.0f;
    public float draggingMass = 0.1f;
    public float dragingDrag = 100.0f;
    public float dragingAngularDrag = 1.0f;
    /// <summary>
    /// While above zero, OnCollisionEnter skips its Bounds and Animal handling. It only counts down
    /// in the Walking state, so a value set in another state lasts until the animal walks again.
    /// </summary>
    float ignoreCollisionTimer = 10;
    public float ignoreCollisionTime = 10;
    /// <summary>
    /// Seconds spent in ShowAffection before the animal switches to Waiting.
    /// </summary>
    public float affectionTime = 2f;
    public float smoothTime = 0.2f;
    [HideInInspector] public float communicateMin = 2.5f;
    [HideInInspector] public float communicateMax = 5f;
    //animation times
    float poopTime = 2;
    /// <summary>
    /// Base seconds a hungry adult waits for food; hungerDisplayTime is added to it when
    /// WaitingForFood starts.
    /// </summary>
    float hungryWaitTime = 5;

    /// <summary>
    /// Vector3.Angle gives 0 to 180 degrees from the world right axis. Under 30 or over 150 means
    /// the other animal is mostly to one side, and a dialog starts. In between, both animals only
    /// play a bump reaction, for example when the offset is (1, 0, 1), which gives 45 degrees.
    /// </summary>
    float minCommunicateAngle = 30f;
    float maxCommunicateAngle = 150f;

    public InteractionTypes interact_type;
    public bool isAnimationBaked;
    public GameObject[] prefabsBakedAnimations;
    public GameObject spineAnimationGO;
    public CircleCollider2D touchableCollider;
    public int bedSeat;

    /// <summary>
    /// Range for the random countdown to the next dropped trash; the timer is re-rolled in
    /// InitStart and after every CreateTrash call.
    /// </summary>
    public float trashTimeMin;
    public float trashTimeMax;
    float trashTimer;

    /// <summary>
    /// Counts finished meals; once it reaches 3, SetState forces a poop and resets it.
    /// </summary>
    int trashFeedTimes = 0;

    /// <summary>
    /// Baby hunger threshold and accumulator; the timer is also cleared each time a baby starts
    /// eating.
    /// </summary>
    float babyHungerTime = 0;
    float babyHungerTimer = 0;
    /// <summary>
    /// Meals eaten as a baby. It is restored from and saved to SavedData per animal id, so progress
    /// toward growing up survives reloads.
    /// </summary>
    int babyFeedCounter = 0;
    /// <summary>
    /// Adult hunger threshold and accumulator; the timer is cleared whenever any animal starts
    /// eating.
    /// </summary>
    float adultHungerTime = 0;
    float adultHungerTimer = 0;

    bool resetHungerTimer;

    /// <summary>
    /// Changed only through SetState, so the end and start handlers always run.
    /// </summary>
    [field: HideInInspector]
    public AnimalState state { get; private set; }

    public AudioSource source;
    public SkeletonAnimation skeletonAnimation;
    public bool isGrounded;
    public float growUpTimer;
    /// <summary>
    /// Set by OnTouch when the bubble offers growing up. Update then enlarges a baby each frame
    /// until it becomes an adult.
    /// </summary>
    bool canGrow;
    public GameObject spineObject;
    public GameObject debugPrefab;
    /// <summary>
    /// True while the animal chases the ball; Update keeps retargeting destination to the ball
    /// until interest expires or the ball is 4 or more units away.
    /// </summary>
    public bool interestedInBall = false;
    /// <summary>
    /// Taken from the object in InitStart. Toggle2DPhysics can destroy it, and Update2DToggle
    /// builds a new one, so the reference is null while 2D physics is active.
    /// </summary>
    [HideInInspector] public Rigidbody rb;
    public ToyBase activeToy;
    private void Awake()
    {
    }

    /// <summary>
    /// Picks one random clip from the SoundController entry at the enum's index. The clips array
    /// must not be empty, because Random.Range(0, 0) returns 0, which is past the end of an empty
    /// array.
    /// </summary>
    public void PlaySound(Sounds sound)
    {
        var s = SoundController.instance.sounds[(int)sound];
        var clips = s.clips;
        source.PlayOneShot(clips[Random.Range(0, clips.Length)]);
    }

    public GameObject hat = null;

    /// <summary>
    /// Expects hatMaterial to be assigned first, as InitStart does after loading the saved hat
    /// image.
    /// </summary>
    public void ShowHat()
    {
        hat.GetComponentInChildren<MeshRenderer>().sharedMaterial = hatMaterial;
        hat.SetActive(true);
    }

    public LOD lod;
    public Rigidbody2D rb2d;
    public PhysicMaterial pMat;
    public PhysicsMaterial2D pMat2D;
    public PhysicsMaterial2D pMat2DSlide;
    /// <summary>
    /// Chooses the sliding or normal 2D physics material when Update2DToggle builds the circle
    /// collider.
    /// </summary>
    private bool slide = false;

    /// <summary>
    /// Switches between the 3D and 2D physics bodies. It destroys the current body and collider,
    /// then Update2DToggle builds the other kind, which it does only when both rb and rb2d read
    /// null. Asking for the mode already in use destroys nothing.
    /// </summary>
    public void Toggle2DPhysics(bool enable, bool slide = false)
    {
        this.slide = slide;
        if (enable)
        {
            if (physics2D == false)
            {
                // DestroyImmediate rather than Destroy, so the references already compare equal to
                // null when Update2DToggle runs later in this same call; Destroy would wait until
                // the end of the frame.
                DestroyImmediate(rb);
                DestroyImmediate(myCollider);
                physics2D = true;
            }
        }
        else
        {
            if (physics2D)
            {
                DestroyImmediate(rb2d);
                if (myCollider2D != null) DestroyImmediate(myCollider2D);
                if (boxCollider2D != null) DestroyImmediate(boxCollider2D);
                physics2D = false;
            }

        }


        Update2DToggle();

    }
    [HideInInspector] private SpineAni Chew;
    [HideInInspector] private SpineAni Eat;
    [HideInInspector] private SpineAni EatEnd;
    [HideInInspector] private SpineAni EatStart;
    [HideInInspector] private SpineAni EyesClose;
    [HideInInspector] private SpineAni FawnLeft;
    [HideInInspector] private SpineAni FawnRight;
    [HideInInspector] private SpineAni Happy;
    [HideInInspector] private SpineAni HeadShake;
    [HideInInspector] private SpineAni HeadShakeLeft;
    [HideInInspector] private SpineAni HeadShakeRight;
    [HideInInspector] private SpineAni Idle;
    [HideInInspector] private SpineAni IdleLeft;
    [HideInInspector] private SpineAni IdleRight;
    [HideInInspector] private SpineAni InLove;
    [HideInInspector] private SpineAni InTheAir;
    [HideInInspector] private SpineAni Lay;
    [HideInInspector] private SpineAni LookAround;
    [HideInInspector] private SpineAni Neutral;
    [HideInInspector] private SpineAni Nod;
    [HideInInspector] private SpineAni NodLeft;
    [HideInInspector] private SpineAni NodRight;
    [HideInInspector] private SpineAni Sad;
    [HideInInspector] private SpineAni Squat;
    [HideInInspector] private SpineAni Surprise;
    [HideInInspector] private SpineAni ToungeOut;
    [HideInInspector] private SpineAni Walk;
    [HideInInspector] private SpineAni WalkLeft;
    [HideInInspector] private SpineAni WalkRight;
    [HideInInspector] private SpineAni Wave;
    [HideInInspector] private SpineAni WaveLeft;
    [HideInInspector] private SpineAni WaveRight;

    [HideInInspector] private SpineTrack walkTrack;
    [HideInInspector] private SpineTrack emotionTrack;

    /// <summary>
    /// Built by animList.Init in InitAnimations; only the non-baked path of Init creates it.
    /// </summary>
    [HideInInspector]
    public SpineAnimationsController animController;
    public AnimalAnimationsList animList;
    /// <summary>
    /// Read by CreateTrash: when false, a forced coin carries the per-animal coin count from World
    /// instead of 1.
    /// </summary>
    public bool selfSleep;
    public SphereCollider myCollider;
    public CircleCollider2D myCollider2D;
    public BoxCollider2D boxCollider2D;

    /// <summary>
    /// Top-down target: x holds world x and y holds world z, the same packing as
    /// GetTopDownPosition.
    /// </summary>
    [HideInInspector]
    public Vector2 destination;
    [HideInInspector]
    public Vector2 start;
    [HideInInspector]
    public Vector2 lastPos;
    /// <summary>
    /// Shared elapsed-time counter for Waiting, StopForFood and Sing; each of these states resets
    /// it when it starts.
    /// </summary>
    float timer;
    float waitTime;

    /// <summary>
    /// Rigidbody mass and drag as set up on the prefab, captured in InitStart; the mass is restored
    /// when a drag ends.
    /// </summary>
    float defaultMass = 0;
    float defaultDrag = 0;

    private List<SpineAni> idleNonInteractiveAni;

    public CoolDownTimer coolDownTimer;

    GameObject dragObj;

    private Dragging dragging;

    /// <summary>
    /// The finger driving a drag or toy interaction. It is set in OnTouch and cleared on release or
    /// on a swipe out of a toy.
    /// </summary>
    [HideInInspector]
    public DorvaraTouch touch;

    public bool playingJumper;
    /// <summary>
    /// Size offset in percent passed to ScaleBy: -20 for a baby, rising to 0 as it grows up.
    /// </summary>
    float babyScale;
    public MindBubble mindBubble;

    /// <summary>
    /// One-time setup after spawning, in this order: get the body, snap to the ground, roll the
    /// timers, optionally build data, set the size, pick the first state, roll the hunger time, and
    /// load a saved hat.
    /// </summary>
    public void InitStart()
    {
        interact_type = InteractionTypes.None;
        rb = GetComponent<Rigidbody>();
        var p = transform.position;
        // World maps depth to ground height, so the animal is placed on the ground at its z.
        p.y = World.instance.GetYFromZ(p.z);
        transform.position = p;
        trashTimer = Random.Range(trashTimeMin, trashTimeMax);

        defaultMass = rb.mass;
        defaultDrag = rb.drag;

        // Builds data from the inspector fields initAs and lifeType instead of waiting for an
        // outside Init call, with the id read from a saved counter that defaults to 0.
        if (forceInit)
        {
            animalData = new AnimalData();
            animalData.Init(initAs, lifeType);
            animalData.id = SavedData.GetInt(initAs + "Number", 0);
            if (animalData != null)
            {
                Init(animalData);
            }
        }

        if (animalData.type == AnimalTypes.unicorn) unicornStars.SetActive(true);

        // A baby is drawn at 80% size (ScaleBy(-20) gives 0.8); an adult is drawn at 1.0.
        if (animalData.lifeType == AnimalLifeTypes.Baby)
        {
            babyScale = -20f;
            ScaleBy(-20);
        }
        else if (animalData.lifeType == AnimalLifeTypes.Adult)
        {
            babyScale = 0;
            ScaleBy(0);
        }

        // A per-id saved flag marks the first appearance. At 0 the animal opens with ShowAffection
        // and the flag is written as 1, so later loads start in Waiting.
        if (SavedData.GetInt("animalId " + animalData.id + "_first_time_appear", 0) == 0)
        {
            SetState(AnimalState.ShowAffection);
            SavedData.SetInt("animalId " + animalData.id + "_first_time_appear", 1);
        }
        else SetState(AnimalState.Waiting);

        if (animalData.lifeType == AnimalLifeTypes.Baby)
        {
            babyFeedCounter = SavedData.GetInt("babyFeedCounter" + animalData.id, 0);
            babyHungerTime = Random.Range(minBabyEatTime, maxBabyEatTime);
        }
        else
        {
            adultHungerTime = Random.Range(minAdultEatTime, maxAdultEatTime);
        }

        // A hat image saved per animal type in persistent storage; if it exists, it is shown on
        // the hat.
        string toUseFile = Application.persistentDataPath + "/Hat" + animalData.type.ToString() + ".png";

        if (File.Exists(toUseFile))
        {
            byte[] byteArray = System.IO.File.ReadAllBytes(toUseFile);

            Texture2D Tex2D = new Texture2D(2, 2);
            Tex2D.LoadImage(byteArray); // ..this will auto-resize the texture dimensions.
            // Instantiating matPostcard gives this animal its own material copy, so setting
            // mainTexture does not change the shared asset.
            hatMaterial = Instantiate(matPostcard);
            hatMaterial.mainTexture = Tex2D;

            ShowHat();
        }
    }

    public GameObject receiveHatFX;
    public Material matPostcard;
    [HideInInspector]
    public Material hatMaterial;

    public void ShowHatReceiveFX()
    {
        if (receiveHatFX != null)
        {
            receiveHatFX.SetActive(true);
        }
    }
    [HideInInspector]
    public AnimalData animalData;
    public AnimalTypes initAs;
    public AnimalLifeTypes lifeType;
    public bool forceInit;
    /// <summary>
    /// True while the 2D body is the active one; Update2DToggle reads it to decide which body to
    /// build.
    /// </summary>
    private bool physics2D;

    public GameObject unicornStars;

    private AnimalCommunicateTypes communicationType;

    [HideInInspector]
    public bool isRagdoll;
    public PhysicMaterial pMatRagdoll;
    [HideInInspector]
    public bool delayFrame;
    /// <summary>
    /// Time spent in ShowAffection so far, compared against affectionTime.
    /// </summary>
    float affectionTimer;

    public float jumpHeight;
    [HideInInspector]
    public float jumpTime;
    public Vector3 startPos;

    /// <summary>
    /// Non-baked animals take the next skeleton from World's pool, which advances skeletonIndex so
    /// every call uses a new entry. The skin is named after the animal type, and slots are reset
    /// and the state applied so the setup pose shows before the animations are built. Baked animals
    /// instead get the prefab indexed by initAs, placed 0.5 below this transform.
    /// </summary>
    public void Init(AnimalData _animalData)
    {
        animalData = _animalData;
        if (isAnimationBaked == false)
        {
            skeletonAnimation.skeleton = World.instance.skeletons[World.instance.skeletonIndex++];
            skeletonAnimation.InitializeCustom(false);
            skeletonAnimation.Skeleton.SetSkin(animalData.type.ToString());

            skeletonAnimation.Skeleton.SetSlotsToSetupPose();
            skeletonAnimation.AnimationState.Apply(skeletonAnimation.Skeleton);
            InitAnimations();
        }
        else
        {

            Instantiate(prefabsBakedAnimations[(int)initAs], transform).transform.localPosition = new Vector3(0, -0.5f, 0);
        }
    }

    /// <summary>
    /// Sets a uniform scale of 1 plus percent/100. For example, -20 gives 0.8, -10 gives 0.9 and 0
    /// gives 1.0.
    /// </summary>
    private void ScaleBy(float _percent)
    {
        float scale = 1f;
        float percent = scale / 100f * _percent;
        scale += percent;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    private void InitAnimations()
    {
        animController = animList.Init();
    }

    Vector3 smoothVelocity = Vector3.zero;
    float smoothAngleVelocity = 0;
    /// <summary>
    /// Angular velocity that SmoothDampAngle carries between physics steps while the animal is
    /// turned upright.
    /// </summary>
    float rotVal = 0;

    [HideInInspector]
    public GameObject machinePod;
    [HideInInspector]
    public ToyBase toy;
    [HideInInspector]
    public float runForce = 0;

    //--------------TIMERS------------
    [HideInInspector]
    public float communicateTimer;
    float poopTimer = 0;

    Machine machine;
    public AnimalJumpState jumpState;
    public Spine.TrackEntry trackEntry;

    public BedSeatData bedData;

    public Vector3 beginPos = new Vector3(0, 0, 0);
    public AnimalBedState animalBedState;
    /// <summary>
    /// Extra hungry-wait seconds. The int Random.Range(5, 10) gives 5 to 9 and is set before
    /// WaitingForFood starts so onStateStart can add it.
    /// </summary>
    float hungerDisplayTime;
    /// <summary>
    /// Countdown for WaitingForFood; when it reaches zero the animal walks away unfed.
    /// </summary>
    float hungryWaitTimer;

    /// <summary>
    /// Refuses only when the bubble is showing during PhysicsTakeOver or Talking; in every other
    /// case the answer is true.
    /// </summary>
    public bool CanInteract()
    {
        bool answ = true;
        if (mindBubble.IsShowing() && (state == AnimalState.PhysicsTakeOver || state == AnimalState.Talking))
        {
            answ = false;
        }

        return answ;
    }

    /// <summary>
    /// The answer depends only on the cooldown for that object, but a showing bubble is hidden
    /// whether or not use is allowed.
    /// </summary>
    public bool CanUseObject(GameObject _obj)
    {
        bool answ = true;

        if (coolDownTimer.IsCoolDownCompleteForObject(_obj) == false)
        {
            answ = false;
        }

        if (mindBubble.IsShowing()) mindBubble.Hide();
        return answ;
    }

    /// <summary>
    /// Stops the body and turns off gravity so the toy controls the animal; while InToy, Update
    /// watches the touch for a swipe that ends the toy.
    /// </summary>
    public void UseToy(ToyBase _toy)
    {
        toy = _toy;
        rb.transform.rotation = Quaternion.identity;
        rb.useGravity = false;
        rb.velocity = Vector3.zero;
        SetState(AnimalState.InToy);
    }

    /// <summary>
    /// The velocity is cleared and the pose set before the body turns kinematic. The collider
    /// becomes a trigger so the animal does not push against the pod, and leaving InPod sets
    /// isTrigger back to false.
    /// </summary>
    public void PutInside(Vector3 dest)
    {
        mindBubble.Hide();
        rb.velocity = Vector3.zero;
        transform.position = dest;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        SetState(AnimalState.InPod);
        rb.isKinematic = true;
        rb.useGravity = false;
        myCollider.isTrigger = true;
    }

    /// <summary>
    /// When true, the next walk asks World for a destination with a clear path, then clears the
    /// flag. It is set by Talking and by getting stuck while walking.
    /// </summary>
    bool checkForObjectsInPath = false;
    [HideInInspector]
    public DialogType dialogType;
    [HideInInspector]
    public AnimalDialog dialog;

    public void InitBedSeatData(int _seat, bool _showTimer, bool _enterOnCollision)
    {
        bedData = new BedSeatData(_seat, _showTimer, _enterOnCollision);
    }

    /// <summary>
    /// Freezes and uprights the body without changing state; the caller picks the state.
    /// </summary>
    public void Sleep()
    {
        DisableRagdoll();
        rb.isKinematic = true;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
    }

    public AnimalState lastState;

    /// <summary>
    /// Frees only rotation about z, so the body can tip in the screen plane, and uses the ragdoll
    /// physics material.
    /// </summary>
    public void EnableRotation()
    {
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        myCollider.sharedMaterial = pMatRagdoll;
    }

    /// <summary>
    /// Freezes all rotation and puts back the normal physics material.
    /// </summary>
    public void DisableRotation()
    {
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        myCollider.sharedMaterial = pMat;
    }

    /// <summary>
    /// Makes the body dynamic, with gravity and collisions on.
    /// </summary>
    public void EnableRagdoll()
    {
        rb.isKinematic = false;
        rb.detectCollisions = true;
        rb.useGravity = true;
    }

    public void DisableRagdoll()
    {
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        isRagdoll = false;
    }

    /// <summary>
    /// Moves the dragged animal toward the finger through velocity, so physics still handles
    /// contacts. The point sits 0.5 below the finger, and z is kept. A gap of 0.1 units gives a
    /// speed of 2 units per second.
    /// </summary>
    public void UpdatePosition()
    {
        Vector3 v = new Vector3(touch.touch.position.x, touch.touch.position.y, 0);
        v = World.instance.gameCamera.ScreenToWorldPoint(v);
        v.y -= 0.5f;
        v.z = transform.position.z;
        Vector3 dir = v - transform.position;
        rb.velocity = dir * 20f;
    }

    /// <summary>
    /// Int Random.Range excludes its upper bound, giving 0 to Length-2. Any index of 3 or more is
    /// then raised by one, so random picks never produce 3, which only forceCoin selects. With 6
    /// prefabs the possible picks are 0, 1, 2, 4 and 5.
    /// </summary>
    public void CreateTrash(bool forcePoop = false, bool forceCoin = false)
    {
        int cellID;
        if (!forcePoop)
        {
            cellID = Random.Range(0, World.instance.prefabsTrash.Length - 1);
        }
        else cellID = 0;
        if (cellID >= 3) cellID++;

        if (forceCoin) cellID = 3;

        // Placed just behind the animal in z, a coin 0.5 further toward negative z, and on the
        // ground height for that depth.
        Vector3 pos = transform.position + Vector3.forward * 0.05f;
        if (forceCoin) pos.z -= 0.5f;
        pos.y = World.instance.GetYFromZ(pos.z);
        var go = Instantiate(World.instance.prefabsTrash[cellID], pos, Quaternion.identity, World.instance.gameParent);

        trashTimer = Random.Range(trashTimeMin, trashTimeMax);

        // The count byte is the animal's entry in coinsAfterSleep only for a forced coin when
        // selfSleep is false, and 1 otherwise. Values above 255 wrap when cast to byte.
        var td = new TrashData(go.transform.position.x, go.transform.position.z, (byte)cellID, (byte)(forceCoin && selfSleep == false ? World.instance.coinsAfterSleep[animalData.id] : 1));

        go.GetComponent<Touchable>().trashData = td;
        // The record is added to World's list and saved at once, so the trash persists.
        World.instance.listTrash.list.Add(td);
        World.instance.SaveTrash();

        // Index 0 is the poop prefab; a forced poop or a random 0 plays the Pooping state and
        // sound.
        if (forcePoop || cellID == 0)
        {
            SetState(AnimalState.Pooping);
            SoundController.instance.PlaySound(Sounds.AnimalPoop, 1f, true, transform.position.x, 0f);
        }
    }

    /// <summary>
    /// Runs every frame and after Toggle2DPhysics, and acts only when neither body exists. Both
    /// colliders are centred 0.6 up with radius 0.6, so their bottom sits at the pivot. The 3D body
    /// starts kinematic with rotation frozen.
    /// </summary>
    void Update2DToggle()
    {
        if (rb2d == null && rb == null)
        {
            if (physics2D)
            {
                rb2d = gameObject.AddComponent<Rigidbody2D>();
                rb2d.angularDrag = 0;
                rb2d.drag = 0;
                rb2d.interpolation = RigidbodyInterpolation2D.Interpolate;
                myCollider2D = gameObject.AddComponent<CircleCollider2D>();
                myCollider2D.offset = Vector2.up * 0.6f;
                myCollider2D.radius = 0.6f;
                myCollider2D.sharedMaterial = slide ? pMat2DSlide : pMat2D;
            }
            else
            {
                rb = gameObject.AddComponent<Rigidbody>();
                rb.angularDrag = 0;
                rb.isKinematic = true;
                rb.interpolation = RigidbodyInterpolation.Interpolate;
                rb.constraints = RigidbodyConstraints.FreezeRotation;
                myCollider = gameObject.AddComponent<SphereCollider>();
                myCollider.center = Vector3.up * 0.6f;
                myCollider.radius = 0.6f;
                myCollider.sharedMaterial = pMat;

            }
        }
    }

    void Update()
    {
        // The dialog lives on the animal that started it and is ticked here every frame.
        if (dialog != null)
        {
            dialog.Update();
        }

        // Edge scrolling while dragging: inside 128 px of either edge the camera moves in
        // proportion to depth into that band. A finger 64 px from the right edge gives 0.5, or 8
        // units per second.
        if (state == AnimalState.Dragging)
        {
            if (touch.touch.position.x > Screen.width - 128)
            {
                float percent = (touch.touch.position.x - (Screen.width - 128)) / 128f;
                World.instance.camMovement.MovePosition(Time.deltaTime * 16f * percent);
            }
            else if (touch.touch.position.x < 128)
            {
                float percent = (128 - touch.touch.position.x) / 128f;
                World.instance.camMovement.MovePosition(-Time.deltaTime * 16f * percent);
            }
        }

        // A swipe on an animal in a toy ends it; touch is cleared so the same swipe is not handled
        // twice.
        if (state == AnimalState.InToy)
        {
            if (touch != null)
            {
                if (touch.gesture == TouchGesture.Swipe)
                {
                    toy.jump = false;
                    toy.BeginRemove();
                    touch = null;
                }
            }
        }


        // An animal that falls below -100 is put back at x 0, z 1, on the ground.
        if (transform.position.y < -100)
        {
            Vector3 pos = Vector3.forward * 1;
            pos.y = World.instance.GetYFromZ(pos.z);
            transform.position = pos;
        }

        // Babies only show the eat bubble and never enter WaitingForFood. If the state hides the
        // bubble, the timer is not reset and it retries every frame.
        if (animalData.lifeType == AnimalLifeTypes.Baby)
        {
            babyHungerTimer += Time.deltaTime;
            if (babyHungerTimer >= babyHungerTime)
            {
                if (state != AnimalState.InPod && state != AnimalState.InToy && state != AnimalState.PhysicsTakeOver && state != AnimalState.Sleeping)
                {
                    mindBubble.Show((int)MindBubbleState.AdultEat);
                    babyHungerTimer = 0;
                    babyHungerTime = Random.Range(minBabyEatTime, maxBabyEatTime);
                }
            }

            // babyScale rises 10 per second, so a baby goes from -20 to 0, or 0.8 to 1.0 scale, in
            // 2 seconds. Then the adult form is saved under the type's key, games are unlocked,
            // and a star effect plays.
            if (canGrow)
            {
                babyScale += Time.deltaTime * 10f;
                ScaleBy(babyScale);
                if (babyScale >= 0)
                {
                    babyScale = 0;
                    lifeType = AnimalLifeTypes.Adult;
                    SavedData.SetInt("GamesUnlocked", 1);
                    World.instance.uiGames.SetActive(true);
                    animalData.lifeType = lifeType;
                    SavedData.SetInt(animalData.type.ToString(), (int)lifeType);
                    Instantiate(World.instance.prefabStarExplode, transform.position, Quaternion.identity);
                }
            }
        }
        else
        {
            // Adult hunger fires only from Walking or Waiting; the display time is rolled before
            // SetState, because onStateStart adds it to the hungry wait.
            adultHungerTimer += Time.deltaTime;
            if (adultHungerTimer >= adultHungerTime)
            {
                if (state == AnimalState.Walking || state == AnimalState.Waiting)
                {
                    hungerDisplayTime = Random.Range(5, 10);
                    mindBubble.Show((int)MindBubbleState.AdultEat);
                    adultHungerTime = Random.Range(minAdultEatTime, maxAdultEatTime);
                    adultHungerTimer = 0;
                    SetState(AnimalState.WaitingForFood);
                }
            }
        }

        // Builds a body every frame if neither a 3D nor a 2D body exists.
        Update2DToggle();

        // Counts down in every state, but trash is only dropped from the Waiting case.
        if (trashTimer > 0) trashTimer -= Time.deltaTime;

        // Interest starts when an idle or walking animal is within 4 units of a ball whose
        // interest timer is still running; SetWalkstate picks a destination that the next frame
        // replaces with the ball.
        if (!interestedInBall)
        {
            if (state == AnimalState.Waiting || state == AnimalState.Walking)
                if (World.instance.ball != null)
                    if (World.instance.ball.interestTimer > 0)
                        if (Vector3.Distance(World.instance.ball.transform.position, transform.position) < 4)
                        {
                            SetWalkstate();
                            interestedInBall = true;
                        }
        }
        else
        {
            if (World.instance.ball.interestTimer <= 0 ||
                Vector3.Distance(World.instance.ball.transform.position, transform.position) >= 4)
            {
                interestedInBall = false;
            }
            else
            {
                var from = new Vector2(transform.position.x, transform.position.z);

                var toOldDestination = destination - from;

                destination = new Vector2(World.instance.ball.transform.position.x,
                    World.instance.ball.transform.position.z);

                var toNewDestination = destination - from;

                // The walk animation is switched only when the sign of the x direction changes, so
                // it is not restarted every frame while following the ball.
                if (toOldDestination.x > 0 != toNewDestination.x > 0)
                {
                    if (toNewDestination.x < 0)
                    {
                        PlayAnimation(animList.WalkLeft, true);
                    }
                    else
                    {
                        PlayAnimation(animList.WalkRight, true);
                    }
                }
            }
        }

        // val holds the x and z gap, since destination.y holds z. Arriving within 0.3 units, or
        // nearly stopping, picks at random between walking again and waiting.
        if (state == AnimalState.Walking)
        {
            if (ignoreCollisionTimer >= 0)
            {
                ignoreCollisionTimer -= Time.deltaTime;
            }

            Vector3 val = destination;
            val.x -= transform.position.x;
            val.y -= transform.position.z;
            if (val.magnitude <= 0.3f || rb.velocity.magnitude <= 0.01f)
                selectRandomState(new AnimalState[] { AnimalState.Walking, AnimalState.Waiting });
        }

        switch (state)
        {
            case AnimalState.WaitingForFood:
                // Walks off unfed when the wait runs out; onStateEnd hides the bubble.
                hungryWaitTimer -= Time.deltaTime;
                if (hungryWaitTimer <= 0)
                {
                    SetWalkstate();
                }
                break;

            case AnimalState.ShowAffection:
                affectionTimer += Time.deltaTime;
                if (affectionTimer >= affectionTime)
                {
                    SetState(AnimalState.Waiting);
                }
                break;

            case AnimalState.Pooping:
                poopTimer += Time.deltaTime;
                if (poopTimer >= poopTime)
                {
                    SetWalkstate();
                    poopTimer = 0f;
                }
                break;

            // After the 1 to 3 second wait the animal always walks, as the list has one entry.
            case AnimalState.Waiting:
                timer += Time.deltaTime;
                if (timer >= waitTime)
                {
                    selectRandomState(new AnimalState[] { AnimalState.Walking });
                }

                if (trashTimer <= 0)
                {
                    CreateTrash();
                }
                break;

            case AnimalState.Dragging:
                // On release the body becomes dynamic again with its normal mass, and the throw
                // speed is clamped. A velocity of 20 comes out as 12 with the default cap, in the
                // same direction. World is told before touch is cleared because it receives the
                // touch.
                if (touch.touch.phase == TouchPhase.Ended)
                {
                    EnableRagdoll();
                    rb.mass = defaultMass;
                    interact_type = InteractionTypes.Drop;
                    var vel = rb.velocity;
                    rb.velocity = vel.normalized * Mathf.Min(vel.magnitude, maxThrowVelocity);
                    rb.useGravity = true;
                    SetState(AnimalState.GetBackUp);
                    World.OnAnimalRelease(this, touch);
                    touch = null;
                    World.instance.isDraggingAnimal = false;
                    World.instance.draggingAnimal = null;
                }
                break;

            // Requires an exact stop; landing on Bottom in OnCollisionStay also ends GetBackUp.
            case AnimalState.GetBackUp:
                if (rb.velocity == Vector3.zero)
                {
                    SetWalkstate();
                }
                break;

            case AnimalState.Eating:
                // Eating ends when the tracked EatEnd entry completes. The eat track and the entry
                // are cleared first so a later meal starts clean.
                if (isAnimationBaked == false)
                {
                    if (animController.trackableEntry != null)
                    {
                        if (animController.trackableEntry.IsComplete)
                        {
                            ResetTrack(animList.TrackEat);
                            animController.trackableEntry = null;
                            SetWalkstate();
                        }
                    }
                }
                break;

            case AnimalState.StopForFood:
                timer += Time.deltaTime;
                if (timer >= waitTime)
                {
                    timer = 0;
                    selectRandomState(new AnimalState[] { AnimalState.Walking });
                }
                break;

            // Sing lasts a fixed second, then the animal walks.
            case AnimalState.Sing:
                timer += Time.deltaTime;
                if (timer >= 1f)
                {
                    timer = 0;
                    selectRandomState(new AnimalState[] { AnimalState.Walking });
                }
                break;

            // The remaining states change only through FixedUpdate, collisions, touches or outside
            // calls.
            case AnimalState.Walking:
                break;

            case AnimalState.Talking:
                break;

            case AnimalState.InToy:
                break;

            case AnimalState.InPod:
                break;

            case AnimalState.Sleeping:
                break;

            case AnimalState.PhysicsTakeOver:
                break;

            case AnimalState.MidAir:
                break;

            case AnimalState.InBed:
                break;
        }

    }

    private void FixedUpdate()
    {
        // The probe sphere matches the collider scaled by the x scale, moved 0.02 down, and any
        // overlap with groundMask counts as grounded. At scale 0.8 the centre is 0.48 up with
        // radius 0.48.
        if (myCollider != null && isRagdoll == false)
        {
            isGrounded = Physics.OverlapSphere(transform.position + myCollider.center * transform.localScale.x + Vector3.down * 0.02f, myCollider.radius * transform.localScale.x, World.instance.groundMask).Length != 0;
            rb.drag = isGrounded ? moveDrag : 0;
        }
        else
        {
            isGrounded = false;
        }

        switch (state)
        {
            case AnimalState.Walking:
                {
                    // Pushes along the unit x/z direction to destination, and only while grounded,
                    // so the animal cannot steer in the air.
                    Vector3 target = new Vector3(destination.x, 0, destination.y);
                    target.x -= transform.position.x;
                    target.z -= transform.position.z;
                    target = target.normalized;

                    lastPos = transform.position;

                    if (isGrounded) rb.AddForce(target * runForce);
                    break;
                }
            case AnimalState.Dragging:
                UpdatePosition();

                break;

            case AnimalState.PhysicsTakeOver:
                if (delayFrame)
                {
                    delayFrame = false;
                    return;
                }

                // Once almost still, spin is stopped and z is eased to 0. DeltaAngle handles
                // wrapping, so 359 degrees counts as 1 off. Within 1 degree, rotation is frozen,
                // the pose snapped, and walking resumes.
                if (rb.velocity.magnitude <= 0.02f)
                {
                    rb.angularVelocity = Vector3.zero;
                    transform.eulerAngles = new Vector3(0, 0, Mathf.SmoothDampAngle(transform.eulerAngles.z, 0, ref rotVal, 0.01f));
                    if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z, 0f)) < 1f)
                    {
                        DisableRotation();
                        transform.rotation = Quaternion.identity;
                        SetWalkstate();
                    }
                }
                break;
        }

        // z is recorded each physics step so contact with Bottom while ragdolled can pin z back.
        if (rb != null) lastZ = rb.position.z;
    }

    float lastZ;

    /// <summary>
    /// Does nothing for baked animals, which have no animController.
    /// </summary>
    public void PlayRandomAnimation(List<SpineAni> ani, bool loop = false)
    {
        if (isAnimationBaked == false)
        {
            animController.PlayRandomAni(ani, loop);
        }
    }

    public void PlayAnimation(SpineAni ani, bool loop = false)
    {
        if (isAnimationBaked == false)
        {
            animController.PlayAni(ani, loop);
        }
    }

    public void ResetTrack(SpineTrack track)
    {
        if (isAnimationBaked == false)
        {
            animController.ResetTrack(track);
        }
    }

    /// <summary>
    /// Handlers run before the field changes, so during them state still reads the old value.
    /// Setting the same state again runs both handlers again, for example picking a new walk
    /// destination.
    /// </summary>
    public void SetState(AnimalState _state)
    {
        onStateEnd(state);
        onStateStart(_state, state);
        state = _state;

        if (trashFeedTimes >= 3)
        {
            // The counter is reset before CreateTrash, because CreateTrash calls
            // SetState(Pooping), which repeats this check.
            trashFeedTimes = 0;
            CreateTrash(true);
        }
    }


    /// <summary>
    /// Undoes what the matching start step set: it makes the body dynamic again, clears the pod
    /// trigger, and hides the hunger bubble.
    /// </summary>
    void onStateEnd(AnimalState oldState)
    {
        switch (oldState)
        {
            case AnimalState.WaitingForFood:
                {
                    mindBubble.Hide();
                    hungryWaitTimer = 0;
                    rb.isKinematic = false;

                    break;
                }
            case AnimalState.Talking:
                {
                    rb.isKinematic = false;
                    ignoreCollisionTimer = ignoreCollisionTime;
                    break;
                }
            case AnimalState.Eating:
                {
                    rb.isKinematic = false;
                    // The grow-up bubble appears after each meal once a baby has eaten
                    // babyFeedCount times, and every finished meal counts toward the forced poop.
                    if (animalData.lifeType == AnimalLifeTypes.Baby)
                    {
                        if (babyFeedCounter >= babyFeedCount)
                        {
                            mindBubble.Show((int)MindBubbleState.Growup);
                        }
                    }
                    trashFeedTimes++;
                    break;
                }


            case AnimalState.InPod:
                myCollider.isTrigger = false;
                break;
            case AnimalState.InToy:
                break;
        }
    }

    void onStateStart(AnimalState newState, AnimalState oldState)
    {
        // Movement speed resets to normal on every change; only Walking sets it faster.
        animList.TrackMovement.setTimeScale(1f);
        switch (newState)
        {
            // Holding still is done by making the body kinematic; leaving a state reverses this
            // only where onStateEnd or the next start does so.
            case AnimalState.StopForFood:
                timer = 0;
                animController.PlayAni(animList.Idle, true);
                animController.PlayAni(animList.Neutral, true);
                rb.isKinematic = true;
                break;

            case AnimalState.Sing:
                timer = 0;
                animController.PlayAni(animList.Idle, true);
                animController.PlayAni(animList.Talk, true);
                rb.isKinematic = true;
                break;

            case AnimalState.WaitingForFood:
                animController.PlayAni(animList.Idle, true);
                animController.PlayAni(animList.Neutral, true);
                // For example, 5 base seconds plus a display time of 7 gives 12 seconds to be fed.
                hungryWaitTimer = hungryWaitTime + hungerDisplayTime;
                rb.isKinematic = true;
                break;

            case AnimalState.Pooping:
                poopTimer = 0;

                // All three tracks are cleared so squat and surprise are not mixed with walking,
                // emotions or eating.
                animController.ResetTrack(animList.TrackMovement);
                animController.ResetTrack(animList.TrackEmotion);
                animController.ResetTrack(animList.TrackEat);

                animController.PlayAni(animList.Squat);
                animController.PlayAni(animList.Surprise);
                break;

            case AnimalState.ShowAffection:
                animController.PlayAni(animList.InLove);
                mindBubble.Show((int)MindBubbleState.Heart, 1.5f);
                rb.isKinematic = true;
                break;

            // The ignore window and the clear-path flag let the next walk leave the partner
            // without bumping again.
            case AnimalState.Talking:
                rb.isKinematic = true;
                ignoreCollisionTimer = ignoreCollisionTime;
                checkForObjectsInPath = true;
                break;

            case AnimalState.Walking:
                interact_type = InteractionTypes.None;

                // start is a Vector2 of x and y; only its x is used to choose the facing.
                lastPos = start = transform.position;

                destination = World.newDestinationForAnimal(this);

                if (checkForObjectsInPath == true)
                {
                    destination = World.newDestinationWithClearPath(this);
                    checkForObjectsInPath = false;
                }
                timer = 0;

                // The same random factor scales force and animation, so a push 1 to 2 times
                // stronger plays a walk cycle 1.5 to 3 times faster.
                float rFloat = Random.Range(1f, 2f);
                runForce = moveForce * rFloat;
                animList.TrackMovement.setTimeScale(rFloat * 1.5f);

                // Makes sure a 3D body exists before it is set dynamic.
                Toggle2DPhysics(false);
                rb.isKinematic = false;

                if ((destination - start).x < 0)
                {
                    PlayAnimation(animList.WalkLeft, true);
                }
                else
                {
                    PlayAnimation(animList.WalkRight, true);
                }

                PlayAnimation(animList.Neutral, true);
                break;

            // The ignore window becomes a third of the full time, such as 3.33 for 10, and it only
            // starts counting down on the next walk.
            case AnimalState.Waiting:
                rb.isKinematic = true;
                timer = 0;
                waitTime = Random.Range(1f, 3f);
                ResetTrack(animList.TrackMovement);
                PlayRandomAnimation(animList.actionCommunicationEmotions, true);
                ignoreCollisionTimer = ignoreCollisionTime / 3;
                break;

            // Gravity is off while the body stays dynamic, so the velocity set by UpdatePosition
            // moves it. The ignore timer is cleared so drag collisions with animals count.
            case AnimalState.Dragging:
                SoundController.instance.PlaySound(Sounds.AnimalPickup, 2f, false, 0f, 0f);
                PlayAnimation(animList.Surprise);
                animController.AddToPlaySequence(animList.Neutral);
                ignoreCollisionTimer = 0;
                PlayAnimation(animList.InTheAir, true);
                rb.useGravity = false;
                rb.isKinematic = false;
                break;

            case AnimalState.MidAir:
                PlayAnimation(animList.InTheAir, true);
                rb.useGravity = false;
                rb.isKinematic = false;
                break;

            case AnimalState.Eating:

                // The baby counter is saved per id at once, and both hunger timers are cleared so
                // a fed animal does not ask again straight away.
                if (animalData.lifeType == AnimalLifeTypes.Baby)
                {
                    babyFeedCounter++;
                    babyHungerTimer = 0;
                    SavedData.SetInt("babyFeedCounter" + animalData.id, babyFeedCounter);
                }

                adultHungerTimer = 0;
                mindBubble.Show((int)MindBubbleState.Happy, 0f);
                animController.ResetTrack(animList.TrackEmotion);
                animController.ResetTrack(animList.TrackMovement);
                PlayAnimation(animList.EatStart);
                PlayAnimation(animList.Chew, true);
                SoundController.instance.PlaySound(Sounds.AnimalChewing, 1f, true, transform.position.x, 0f);
                // Eat and EatEnd are queued after EatStart and Chew, and the EatEnd entry is
                // tracked so Update can tell when the meal is over.
                if (isAnimationBaked == false)
                {
                    animController.AddToPlaySequence(animList.Eat);
                    animController.TrackEntry(animController.AddToPlaySequence(animList.EatEnd));
                }

                rb.isKinematic = true;
                break;

            case AnimalState.InPod:
                ResetTrack(animList.TrackMovement);
                ResetTrack(animList.TrackEmotion);
                animController.AddToPlaySequence(animList.Neutral, true);
                animController.PlayAni(animList.Idle, true);

                break;

            case AnimalState.Sleeping:
                PlayAnimation(animList.Lay, true);
                PlayAnimation(animList.EyesClose);
                break;
        }

    }

    /// <summary>
    /// Int Random.Range excludes the count, so each listed state is equally likely; an empty list
    /// would index past its end.
    /// </summary>
    public void selectRandomState(params AnimalState[] states)
    {
        int newState = Random.Range(0, states.Length);
        SetState(states[newState]);
    }

    /// <summary>
    /// Landing on Bottom ends GetBackUp. While ragdolled, contact with Bottom removes z drift. A
    /// walking animal that stalls against something gets a new destination with a clear path.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (state == AnimalState.GetBackUp)
        {
            if (collision.gameObject.CompareTag("Bottom"))
            {
                SetWalkstate();
                SoundController.instance.PlaySound(Sounds.AnimalDrop, 1f, true, transform.position.x, 0f);
                Instantiate(World.instance.poofFX).transform.position = transform.position;

            }
        }

        if (isRagdoll)
        {
            if (collision.gameObject.CompareTag("Bottom"))
            {
                var vel = rb.velocity;
                vel.z = 0;
                rb.velocity = vel;
                var pos = rb.position;
                pos.z = lastZ;
                rb.position = pos;
            }
        }

        if (state == AnimalState.Walking)
        {
            if (rb.velocity.magnitude <= 0.1)
            {
                checkForObjectsInPath = true;
                SetWalkstate();
            }
        }
    }

    public void SetWalkstate()
    {
        SetState(AnimalState.Walking);
    }

    /// <summary>
    /// An animal waiting inside a NoStanding zone walks away, with half the ignore window so it is
    /// not stopped by contacts on the way out.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        var go = collision.gameObject;

        if (state == AnimalState.Waiting)
        {
            if (go.CompareTag("NoStanding"))
            {
                ignoreCollisionTimer = ignoreCollisionTime / 2;
                SetWalkstate();
            }
        }
    }

    /// <summary>
    /// Entering a NoStanding zone starts half the ignore window; leaving it clears the window.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        var go = collision.gameObject;
        if (go.CompareTag("NoStanding"))
            ignoreCollisionTimer = ignoreCollisionTime / 2;
    }

    void OnTriggerExit(Collider collision)
    {
        var go = collision.gameObject;
        if (go.CompareTag("NoStanding"))
            ignoreCollisionTimer = 0;
    }

    /// <summary>
    /// The order matters. A mid-air landing on Bottom returns at once, and the ignore window or
    /// PhysicsTakeOver blocks everything after it. Bounds then re-route a walk, and Animal contacts
    /// are handled only when both animals are inside the camera area.
    /// </summary>
    void OnCollisionEnter(Collision hit)
    {
        if (isRagdoll)
        {
            if (hit.gameObject.CompareTag("Bottom"))
            {
                var vel = rb.velocity;
                vel.z = 0;
                rb.velocity = vel;
                var pos = rb.position;
                pos.z = lastZ;
                rb.position = pos;
            }
        }

        if (state == AnimalState.GetBackUp)
        {
            if (hit.gameObject.tag.ToString() == "Animal")
            {
                SoundController.instance.PlaySound(Sounds.AnimalOuch);

                Instantiate(World.instance.poofFX).transform.position = transform.position;

            }
        }
        if (state == AnimalState.MidAir && hit.gameObject.CompareTag("Bottom"))
        {
            SetWalkstate();
            SoundController.instance.PlaySound(Sounds.AnimalDrop, 1f, true, transform.position.x, 0f);
            return;
        }

        if (ignoreCollisionTimer > 0 || state == AnimalState.PhysicsTakeOver) return;



        if (hit.gameObject.tag == "Bounds")
        {
            if (state == AnimalState.Walking)
            {
                SetWalkstate();
            }

            return;
        }

        if (hit.gameObject.tag == "Animal")
        {
            if (World.ObjIsInCameraArea(gameObject) && World.ObjIsInCameraArea(hit.gameObject))
            {
                var other = (AnimalBehaviour)hit.gameObject.GetComponent(typeof(AnimalBehaviour));

                if (state == AnimalState.Waiting || state == AnimalState.Walking)
                {
                    if (other.state == AnimalState.Waiting || other.state == AnimalState.Walking)
                    {
                        // Angle of the other animal from world right, 0 to 180 degrees, checked
                        // against the communication limits.
                        var angle = Vector3.Angle(other.transform.position - transform.position, Vector3.right);
                        BeginCommunication(this, other, angle);
                    }
                }
                else
                {
                    if (state == AnimalState.Dragging)
                    {
                        if (other.state == AnimalState.Waiting || other.state == AnimalState.Walking)
                        {
                            AnimalCollision();
                            other.AnimalCollision();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both animals must agree to interact. A side-by-side meeting creates a dialog stored on this
    /// animal; otherwise both only react to the bump.
    /// </summary>
    void BeginCommunication(AnimalBehaviour _animal1, AnimalBehaviour _animal2, float _angle)
    {
        if (_animal1.CanInteract() && _animal2.CanInteract())
        {
            if (_angle < minCommunicateAngle || _angle > maxCommunicateAngle)
            {
                dialog = new AnimalDialog();
                dialog.Init(_animal1, _animal2, _angle);
            }
            else
            {
                _animal1.AnimalCollision();
                _animal2.AnimalCollision();
            }
        }
    }

    /// <summary>
    /// Plays a random bump reaction, then queues the looping neutral face to follow it.
    /// </summary>
    public void AnimalCollision()
    {
        PlayRandomAnimation(animList.actionOnCollisionEmotions);
        animController.AddToPlaySequence(animList.Neutral, true);
    }

    /// <summary>
    /// Runs on the given animal but takes animations from this animal's list. The emoji index is
    /// random across all MindBubbleEmoji names.
    /// </summary>
    public void CommunicateEmoji(AnimalBehaviour _animal)
    {
        _animal.ResetTrack(animList.TrackMovement);
        _animal.mindBubble.ShowEmoji(Random.Range(0, System.Enum.GetNames(typeof(MindBubbleEmoji)).Length), _animal.communicateTimer);
        _animal.animController.PlayRandomAni(animList.actionCommunicationEmotions);
        _animal.animController.AddToPlaySequence(animList.Neutral, true);
    }

    public void interactWithOtherAnimal(AnimalBehaviour other)
    {
        SetState(AnimalState.Talking);
    }

    void OnCollisionExit(Collision collision)
    {

        if (state == AnimalState.GetBackUp)
        {
            var vel = rb.velocity.magnitude;
        }
    }

    /// <summary>
    /// The order of checks matters. An animal in a running machine ignores touches. A grow-up
    /// bubble uses the touch to start growing. An animal in a toy passes the touch on. Only the
    /// listed states start a drag, which resets the cooldown and registers the animal with World.
    /// </summary>
    public void OnTouch(DorvaraTouch _touch)
    {
        if (IsMachineWorking()) return;
        if (CanGrowUp())
        {
            canGrow = true;
            mindBubble.Hide();
            return;
        }

        if (state == AnimalState.InToy)
        {
            touch = _touch;
            if (toy != null)
                toy.OnTouch(_touch);
        }



        if (state == AnimalState.MidAir || state == AnimalState.Walking || state == AnimalState.Waiting || state == AnimalState.GetBackUp || state == AnimalState.InPod
       || state == AnimalState.Talking || state == AnimalState.WaitingForFood)
        {
            coolDownTimer.Reset();
            touch = _touch;
            interact_type = InteractionTypes.None;
            SetState(AnimalState.Dragging);

            World.instance.isDraggingAnimal = true;
            World.instance.draggingAnimal = this;
        }


    }

    /// <summary>
    /// True only for an animal in a pod while World's machine is working; with no machine the
    /// answer is false.
    /// </summary>
    private bool IsMachineWorking()
    {
        bool answ = false;

        if (World.instance.machine == null) return answ;

        if (state == AnimalState.InPod && World.instance.machine.working == true)
        {
            answ = true;
        }


        return answ;
    }

    /// <summary>
    /// Needs a mind bubble that is showing and offers growing up.
    /// </summary>
    private bool CanGrowUp()
    {
        bool answ = false;

        if (mindBubble != null)
            if (mindBubble.IsShowing() == true && mindBubble.CanGrowUp() == true)
            {
                answ = true;
            }
        return answ;
    }

    /// <summary>
    /// The idle, walking and food-waiting states are the only ones in which food is accepted.
    /// </summary>
    public bool CanEat()
    {
        return (state == AnimalState.Waiting || state == AnimalState.Walking || state == AnimalState.WaitingForFood || state == AnimalState.StopForFood);
    }

    /// <summary>
    /// Packs world x and z into a Vector2, matching the layout of destination.
    /// </summary>
    public Vector2 GetTopDownPosition()
    {
        return new Vector2(transform.position.x, transform.position.z);
    }
}
