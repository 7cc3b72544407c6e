/*
 * The basketball cannon. While the game runs and the cannon is empty it takes the first Ready
 * animal of the row (Equipping) and holds it at toySnapPosition (Equipped). A touch aims the barrel
 * by dragging (ControllType.UserRotateCannon; UserButtonClick keeps the current angle) and fires on
 * release. A flying animal that enters the basket trigger from above (reported by a
 * CollisionDetector) scores: coins, FX, progress and the next level, and it goes back to the end
 * of the row. One that falls out of view, or stays in the air too long, is a miss: it leaves the
 * game and the row moves up.
 */
using UnityEngine;

public class BasketballCannon : MonoBehaviour
{
    public ToyState state;
    public ControllType controllType = ControllType.UserRotateCannon;
    public Transform pivotRotTransform;
    public Transform toySnapPosition;
    public float shootForce = 12f;
    public float equipTime = 0.5f;
    public float maxAirTime = 5f;

    private BasketballAnimal animal;
    private DorvaraTouch touch;
    private float airTimer;

    public void OnTouch(DorvaraTouch _touch)
    {
        if (state == ToyState.Equipped && BasketballGameController.instance.state == BasketballGameState.Gameplay)
        {
            touch = _touch;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (state != ToyState.Removing || animal == null || animal.state != BasketballAnimalState.InAir)
        {
            return;
        }
        if (other.GetComponentInParent<BasketballAnimal>() != animal || animal.rb.velocity.y > 0f)
        {
            return;
        }
        BasketballGameController game = BasketballGameController.instance;
        animal.StopFlying();
        animal.state = BasketballAnimalState.AddToRow;
        game.gamePlayAnimals.Remove(animal);
        game.gamePlayAnimals.Add(animal);
        Vector3 pos = game.reward.transform.position;
        game.coinsBar.AddCoins(game.reward.coinValue, pos);
        if (game.coinHitFX != null)
        {
            Instantiate(game.coinHitFX, pos, Quaternion.identity);
        }
        Empty();
        game.MountNextAnimal();
        game.progress.MoveToNewPos();
        game.IncreaseLevel();
        game.InitLevel();
    }

    private void Update()
    {
        BasketballGameController game = BasketballGameController.instance;
        if (game == null)
        {
            return;
        }
        switch (state)
        {
            case ToyState.Empty:
                if (game.state == BasketballGameState.Intro || game.state == BasketballGameState.LevelTransition || game.state == BasketballGameState.Gameplay)
                {
                    foreach (BasketballAnimal next in game.gamePlayAnimals)
                    {
                        if (next.state == BasketballAnimalState.Ready)
                        {
                            animal = next;
                            animal.SetTarget(toySnapPosition);
                            animal.GoToTarget(equipTime);
                            state = ToyState.Equipping;
                            break;
                        }
                    }
                }
                break;

            case ToyState.Equipping:
                if (animal.IsAt(toySnapPosition))
                {
                    state = ToyState.Equipped;
                }
                else if (animal.state != BasketballAnimalState.MoveToTarget)
                {
                    Empty();
                }
                break;

            case ToyState.Equipped:
                if (!animal.IsAt(toySnapPosition))
                {
                    Empty();
                    break;
                }
                if (touch != null)
                {
                    if (controllType == ControllType.UserRotateCannon)
                    {
                        Vector2 drag = touch.pos - pivotRotTransform.position;
                        pivotRotTransform.up = new Vector2(Mathf.Clamp(drag.x, -1f, 1f), Mathf.Clamp(drag.y, 0.8f, 5f));
                    }
                    if (touch.touch.phase == TouchPhase.Ended)
                    {
                        touch = null;
                        Fire(game);
                        break;
                    }
                }
                animal.transform.position = toySnapPosition.position;
                animal.transform.rotation = toySnapPosition.rotation;
                break;

            case ToyState.Removing:
                airTimer += Time.deltaTime;
                if (animal.state != BasketballAnimalState.InAir)
                {
                    Empty();
                }
                else if (airTimer > maxAirTime || animal.transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
                {
                    animal.state = BasketballAnimalState.RemoveFromScreen;
                    Empty();
                    game.MountNextAnimal();
                    game.CheckGameState();
                }
                break;
        }
    }

    private void Fire(BasketballGameController game)
    {
        if (game.cannonShotFX != null)
        {
            Instantiate(game.cannonShotFX, toySnapPosition.position, toySnapPosition.rotation);
        }
        SoundController.instance.PlaySound(Sounds.CannonShoot);
        animal.Shoot(pivotRotTransform.up * shootForce);
        airTimer = 0f;
        state = ToyState.Removing;
    }

    private void Empty()
    {
        state = ToyState.Empty;
        touch = null;
        animal = null;
    }
}
