/*
 * Turns the toy into a cannon. The seated animal is parented to it, a touch drag aims the barrel,
 * and releasing the touch fires the animal out along the barrel's up direction. BeginRemove is
 * empty, so the timed jump out from ToyBase never starts, and firing is how the animal leaves.
 */
using UnityEngine;

public class ToyCannon : ToyBase
{

    public CannonStates cannonState;
    DorvaraTouch touch;
    bool dragging;

    public Transform pokeTransform, pivotRotTransform;
    public float dragMultiplier = 4, shootForce;
    private Vector2 lastDragPos;

    public override void Awake()
    {
        base.Awake();
    }
    float rotationVelocity;
    float maxRotation = 60;

    float targetRotation;

    Vector3 eulerAngle;
    public GameObject shootFx;
    public Transform fakePivot;
    void Start()
    {

    }

    /// <summary>
    /// Fires instead of landing. The animal is re-parented to the world's game parent, set MidAir
    /// with its cooldown started, given back to physics, and launched at shootForce along
    /// pivotRotTransform.up. This requires hoverFeedback to be assigned.
    /// </summary>
    public override void EndRemove()
    {
        if (shootFx != null)
            Instantiate(shootFx, toySnapPosition);

        hoverFeedback.canHover = true;
        hoverFeedback.GetComponent<Collider2D>().enabled = true;
        cannonState = CannonStates.Idle;
        state = ToyState.Removed;

        animal = animalGameObject.GetComponent<AnimalBehaviour>();
        animalGameObject.transform.SetParent(World.instance.gameParent, true);
        animalGameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        if (animal != null)
        {
            animal.SetState(AnimalState.MidAir);
            animal.coolDownTimer.StartTimer(gameObject);
        }


        animalGameObject.GetComponent<SphereCollider>().enabled = true;
        var entityRb = animalGameObject.GetComponent<Rigidbody>();
        entityRb.useGravity = true;
        entityRb.isKinematic = false;
        // An angle of exactly 0 is nudged to 0.5 degrees before the launch direction is read.
        if (pivotRotTransform.eulerAngles.z == 0)
            pivotRotTransform.eulerAngles = new Vector3(0, 0, 0.5f);
        entityRb.AddForce(pivotRotTransform.up * shootForce, ForceMode.VelocityChange);
        animalGameObject = null;
        animal = null;

        
        SoundController.instance.PlaySound(Sounds.CannonShoot);

    }
    public override void BeginRemove()
    {

    }

    public override void BeginEquip(GameObject obj)
    {
        base.BeginEquip(obj);
        // Parented to the cannon so the animal turns with it; EndRemove detaches it.
        animalGameObject.transform.SetParent(transform, true);
    }

    public override void OnTouch(DorvaraTouch _touch)
    {

        base.OnTouch(_touch);

        // Aiming starts only with an animal inside, and the drag is processed in EquipedUpdate,
        // which runs only once the toy is Equipped.
        if (animal != null)
        {

            touch = _touch;
            dragging = true;
            lastDragPos = touch.pos;

        }

    }

    public override void EndEquip()
    {
        base.EndEquip();
        cannonState = CannonStates.Ready;

    }

    public override void Update()
    {
        base.Update();
    }

    public override void EquipedUpdate()
    {
        base.EquipedUpdate();
        if (dragging)
        {
            if (touch.touch.phase == TouchPhase.Ended)
            {
                dragging = false;
                EndRemove();
            }
            else
            {
                Vector2 dragPos = touch.pos - pivotRotTransform.transform.position;

                // The clamp keeps the aim upward: x stays within -1..1 and y at least 0.8. A drag
                // 3 units straight right of the pivot aims at (1, 0.8), about 51 degrees off
                // vertical.
                Vector2 clampedDrag = new Vector2(Mathf.Clamp(dragPos.x, -1f, 1f), Mathf.Clamp(dragPos.y, 0.8f, 5f));


                // fakePivot only turns the drag vector into an angle; the barrel then eases toward
                // that angle.
                fakePivot.transform.up = clampedDrag;



                pivotRotTransform.eulerAngles = new Vector3(0, 0,
                    Mathf.SmoothDampAngle(
                        pivotRotTransform.eulerAngles.z,
                        fakePivot.eulerAngles.z,
                        ref rotationVelocity, smoothTime));

                // The animal is pinned to the snap point each frame while aiming.
                var myTransform = animalGameObject.transform;
                myTransform.position = toySnapPosition.position;
                myTransform.rotation = toySnapPosition.rotation;
            }

        }
    }

}
