/*
 * One seat of a ToySeesaw. Stay time counts only while the other seat is active, touches go to the
 * seesaw, and while seated the animal's root is lifted 0.6 units with its first child lowered to
 * match.
 */
using UnityEngine;

public class ToySeesawBase : ToyBase
{
    public ToySeesaw seesaw;
    public int side;
    public Collider2D colidableColl;
    public override void EquipedUpdate()
    {
        // Time counts only while the seesaw's active side belongs to the other seat.
        if (seesaw.side != side)
        {
            equipedTimer += Time.deltaTime;
            if (equipedTimer >= timeInToy)
            {
                BeginRemove();
                equipedTimer = 0;

            }

        }

    }

    public override void OnTouch(DorvaraTouch _touch)
    {
        seesaw.OnTouch(_touch);
    }

    public override void EndEquip()
    {
        colidableColl.enabled = false;

        base.EndEquip();
        animal.transform.position += Vector3.up * 0.6f;
        animal.transform.GetChild(0).localPosition = Vector3.up * (-0.6f);

    }

    public override void BeginRemove()
    {
        colidableColl.enabled = true;

        base.BeginRemove();
        animal.transform.position -= Vector3.up * 0.6f;
        animal.transform.GetChild(0).localPosition = Vector3.zero;
    }
}
