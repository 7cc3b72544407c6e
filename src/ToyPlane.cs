/*
 * A plane toy with its own Spine skeleton and note particles. An animal stays timeInToySelf
 * seconds, or timeInToyDragged if it arrived without the take-off squat. The flying animation,
 * Animator clip, sound and notes start at once for a Force equip, or on the first touch for an
 * Auto one; that touch also restarts the stay at the longer duration. EndRemove returns the plane
 * to its idle animation.
 */
using Spine.Unity;
using UnityEngine;


public class ToyPlane : ToyBase
{
    public AnimationReferenceAsset spinePlaneIdle, spinePlaneEquiped;
    public AnimationClip planeEquiped;
    public ParticleSystem fxNote1, fxNote2;
    public float timeInToySelf = 5, timeInToyDragged = 10;
    public override void Awake()
    {

        base.Awake();
        // spineObject must already be assigned, because the controller is built from its
        // SkeletonAnimation here.
        animController = new SpineAnimationsController(spineObject.GetComponent<SkeletonAnimation>());
        StopFx();
    }

    void StartFx()
    {
        // Clearing first removes particles left from an earlier play before restarting.
        fxNote1.Clear();
        fxNote2.Clear();

        fxNote1.Play();
        fxNote2.Play();

    }
    void StopFx()
    {
        fxNote1.Stop();
        fxNote2.Stop();
    }

    public override void EndEquip()
    {
        base.EndEquip();
        if (equipType == EquipType.Force)
        {
            BeginToyAnimation();
        }

    }

    public override void BeginEquip(GameObject obj)
    {

        base.BeginEquip(obj);
        // An animal that arrived without the take-off squat, such as one getting back up, gets the
        // longer timeInToyDragged.
        timeInToy = timeInToySelf;

        if (!jump)
        {
            timeInToy = timeInToyDragged;
        }
        animalGameObject.transform.SetSiblingIndex(2);
    }

    public override void EndRemove()
    {
        base.EndRemove();
        StopToyAnimation();
    }

    public override void BeginToyAnimation()
    {
        var animation = animController.AddRef(spinePlaneEquiped, 0);
        animController.PlayAni(animation, true);
        animator.Play(planeEquiped.name);
        SoundController.instance.PlaySound(Sounds.Plane, 0.5f);

        StartFx();
    }
    public override void StopToyAnimation()
    {
        var animation = animController.AddRef(spinePlaneIdle, 0);
        animController.PlayAni(animation, true);
        animator.Play("empty");
        StopFx();
    }
    public override void OnTouch(DorvaraTouch _touch)
    {
        base.OnTouch(_touch);
        // Only the first touch of an Auto stay does this; switching to Force makes later touches
        // skip it.
        if (state == ToyState.Equipped && equipType == EquipType.Auto)
        {
            BeginToyAnimation();
            equipedTimer = 0;
            timeInToy = timeInToyDragged;
            equipType = EquipType.Force;
        }
    }

    public override void EquipedUpdate()
    {

        base.EquipedUpdate();
        // Keeps the animal on the snap point every Equipped frame.
        animalGameObject.transform.position = toySnapPosition.transform.position;
        animalGameObject.transform.rotation = toySnapPosition.transform.rotation;
    }
}
