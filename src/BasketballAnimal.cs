/*
 * An animal of the basketball game. InitOffSreenPosition parks it off the left edge of the screen
 * and makes it Ready; SetTarget and GoToTarget move it to a waiting spot or the cannon in the given
 * time, after which it is Ready again. Shoot lets its Rigidbody fly under gravity (InAir); after a
 * miss (RemoveFromScreen) it falls out of view and is Removed.
 */
using Spine.Unity;
using UnityEngine;

public class BasketballAnimal : MonoBehaviour
{
    public BasketballAnimalState state;
    public SkeletonAnimation skeleton;
    public Collider myCollider;
    public Rigidbody rb;

    private Transform target;
    private Vector3 startPos;
    private float moveTime;
    private float moveTimer;

    private void Awake()
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody>();
        }
    }

    public void InitOffSreenPosition(int layerIndex)
    {
        gameObject.SetActive(true);
        StopFlying();
        float screenLeft = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
        transform.position = new Vector3(screenLeft - 1.5f * (layerIndex + 1), transform.position.y, transform.position.z);
        transform.rotation = Quaternion.identity;
        target = null;
        state = BasketballAnimalState.Ready;
    }

    public void SetTarget(Transform _target)
    {
        target = _target;
    }

    public void GoToTarget(float _time)
    {
        StopFlying();
        startPos = transform.position;
        moveTime = _time;
        moveTimer = 0f;
        state = BasketballAnimalState.MoveToTarget;
    }

    public bool IsAt(Transform _target)
    {
        return target == _target && state == BasketballAnimalState.Ready;
    }

    public void Shoot(Vector3 _velocity)
    {
        target = null;
        state = BasketballAnimalState.InAir;
        rb.isKinematic = false;
        rb.useGravity = true;
        rb.velocity = Vector3.zero;
        rb.AddForce(_velocity, ForceMode.VelocityChange);
    }

    public void StopFlying()
    {
        rb.useGravity = false;
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
    }

    private void Update()
    {
        switch (state)
        {
            case BasketballAnimalState.MoveToTarget:
                moveTimer += Time.deltaTime;
                float t = moveTime > 0f ? moveTimer / moveTime : 1f;
                transform.position = Vector3.Lerp(startPos, target.position, t);
                transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, t);
                if (moveTimer >= moveTime)
                {
                    state = BasketballAnimalState.Ready;
                }
                break;

            case BasketballAnimalState.RemoveFromScreen:
                if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize - 2f)
                {
                    StopFlying();
                    state = BasketballAnimalState.Removed;
                    gameObject.SetActive(false);
                }
                break;
        }
    }
}
