/*
 * A rocking horse that sways its pivot on a sine wave while an animal sits in it, and otherwise
 * eases toward 5 degrees. The animal is parented to the horse and pinned to the snap point each
 * Equipped frame. A touch on an occupied horse restarts the stay, keeps it rocking for 5 seconds,
 * and doubles the swing for about one second. Back and forth sounds play when the CollisionBase
 * reports contact with colliders named left or right.
 */
using UnityEngine;

public class ToyRockingHorse : ToyBase
{
    private bool rocking;
    float velocity;
    public Transform pivotTransform;
    public float rotationMultiplier = 25, speedMultiplier = 2;
    /// <summary>
    /// Swing amplitude factor: 1 normally, 2 right after a touch.
    /// </summary>
    float rotationMultiplierMultiplier = 1;
    
    public override void Awake()
    {
        base.Awake();
    }
    public override void EndRemove()
    {
        base.EndRemove();
    }

    public override void BeginRemove()
    {
        base.BeginRemove();
        rocking = false;

    }
    public override void BeginEquip(GameObject obj)
    {
        base.BeginEquip(obj);

        animalGameObject.transform.SetParent(transform, true);
    }

    float rotationMultiplierTimer = 0;
    float touchTimer = 0;
    public override void OnTouch(DorvaraTouch _touch)
    {
        base.OnTouch(_touch);
        if (animal != null)
        {
            touchTimer = 5f;
            // Resetting equipedTimer restarts the full timeInToy stay from this touch.
            equipedTimer = 0;
            rotationMultiplierMultiplier = 2;
            rotationMultiplierTimer = 2;

        }


    }

    public override void EndEquip()
    {
        base.EndEquip();
        rocking = true;
    }

    public override void Update()
    {
        base.Update();
        if (rotationMultiplierTimer > 0)
        {
            // Counts down at double speed, so the value of 2 set by a touch ends the boost after 1
            // second.
            rotationMultiplierTimer -= Time.deltaTime * 2;
            if (rotationMultiplierTimer <= 0)
            {
                rotationMultiplierMultiplier = 1;
            }
        }

        if (touchTimer > 0)
        {
            touchTimer -= Time.deltaTime;
        }
        // The target is sin(time × speedMultiplier) × rotationMultiplier × boost. With the
        // defaults it swings ±25 degrees (±50 while boosted) with a period of π, about 3.1
        // seconds; otherwise it eases to 5 degrees.
        pivotTransform.eulerAngles = new Vector3(0, 0,

               Mathf.SmoothDampAngle(
                  pivotTransform.eulerAngles.z,
                  (rocking || touchTimer>0) ? Mathf.Sin(Time.time * speedMultiplier) * rotationMultiplier * rotationMultiplierMultiplier : 5,
                   ref velocity, smoothTime));

        UpdateSound();
    }

    private void UpdateSound()
    {
        if (collisionBase.activeCollider != null)
        {

            if (collisionBase.activeCollider.name == "left")
            {
                SoundController.instance.PlaySound(Sounds.RockingHorseBack, 1, true, transform.position.x);
            }
            else if (collisionBase.activeCollider.name == "right")
            {
                SoundController.instance.PlaySound(Sounds.RockingHorseForth, 1, true, transform.position.x);
            }
            // Clearing the collider makes each reported contact play its sound once.
            collisionBase.SetCollider(null);
        }
    }
    public override void EquipedUpdate()
    {

        base.EquipedUpdate();

        animalGameObject.transform.position = toySnapPosition.transform.position;
        animalGameObject.transform.rotation = toySnapPosition.transform.rotation;
    }
    public CollisionBase collisionBase;
}
