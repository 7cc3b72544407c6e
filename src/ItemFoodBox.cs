/*
 * Food item the player drags onto grown animals to feed them. OnTouch starts the drag, and Update
 * then runs a small state machine. While Dragging, the item follows the finger, and a box overlap
 * test finds an animal with the matching tag and stops it. On release the item either starts the
 * animal eating and hides itself, or glides back to its start position. While Hidden, it waits for
 * that animal to finish eating before it can be used again. Baby colliders are switched off for
 * the whole drag and switched back on at every way the drag can end.
 */
using UnityEngine;
using CalneNor;

public class ItemFoodBox : ItemBehaviour
{
    public string TagFilter = "";
    private AnimalBehaviour animal;
    private Vector3 touchOffset;

    public override void Start()
    {
        base.Start();
    }

    public override void OnTouch(DorvaraTouch _touch)
    {
        // Keeps the gap between the item and the finger so the item doesn't snap its centre to the
        // touch point; Update adds it back every frame.
        touchOffset = transform.position - _touch.screenPos;
        base.OnTouch(_touch);
        World.SetBabyCollidersActive(false);
        SoundController.instance.PlaySound(Sounds.Pop);
    }

    public override void CancelInteraction()
    {
        base.CancelInteraction();
        World.SetBabyCollidersActive(true);
    }

    public override void Update()
    {
        switch (state)
        {

            case ItemState.Dragging:

                // The position is in screen space, which is why it is converted with
                // ScreenToWorldPoint before the physics query below.
                transform.position = touch.screenPos + touchOffset;

                // Looks for colliders in a 1×1 world-unit box around the item. Only the first
                // collider carrying TagFilter matters: the loop breaks on it whether or not that
                // animal could be stopped.
                Collider2D[] colliders = Physics2D.OverlapBoxAll(World.instance.gameCamera.ScreenToWorldPoint(transform.position), Vector2.one * 1f, 0);
                int l = colliders.Length;
                for (int i = 0; i < l; i++)
                {
                    Collider2D col = colliders[i];
                    if (col != null &&
                        col.gameObject.CompareTag(TagFilter))
                    {
                        animal = col.GetComponent<Touchable>().animalBehaviour;
                        if (animal.CanEat() && animal.state == AnimalState.Walking)
                        {
                            animal.SetState(AnimalState.StopForFood);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // On release every overlapping collider is checked again, so a stopped animal
                // isn't required; any tagged animal that CanEat will do. The animal field keeps
                // the last one found, and the Hidden state reads it.
                if (touch.touch.phase == TouchPhase.Ended)
                {
                    l = colliders.Length;
                    for (int i = 0; i < l; i++)
                    {
                        Collider2D col = colliders[i];

                        if (col != null && col.gameObject.CompareTag(TagFilter))
                        {
                            animal = col.GetComponent<Touchable>().animalBehaviour;
                            if (animal.CanEat())
                            {
                                animal.SetState(AnimalState.Eating);
                                state = ItemState.Hidden;
                                // The item is moved home at once and hidden instead of gliding
                                // back, because it reappears only when Hidden sees the animal
                                // leave Eating.
                                transform.position = initialPos;
                                World.SetBabyCollidersActive(true);
                                return;
                            }
                        }

                    }

                    state = ItemState.Returning;
                    timer = 0;
                    touch = null;
                    World.SetBabyCollidersActive(true);
                }
                break;

            case ItemState.Returning:
                timer += Time.deltaTime;
                // t is the time accumulated since the return began, and the start point moves each
                // frame, so the glide eases out. It lands exactly on initialPos once timer reaches
                // 1, which takes about one second.
                transform.position = Vector3.Lerp(transform.position, initialPos, timer);
                if (timer >= 1)
                {
                    timer = 0;
                    state = ItemState.None;
                }
                break;

            case ItemState.Hidden:
                if (animal.state != AnimalState.Eating)
                {
                    state = ItemState.None;
                }
                break;
        }
    }

}
