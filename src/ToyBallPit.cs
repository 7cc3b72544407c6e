/*
 * Implements a ball-pit toy. Start spawns ballCount balls in rows of eight over the pit, and a
 * cover hides them for the first second. While an animal is equipped, EquipedUpdate walks it back
 * and forth about toySnapPosition, makes it hop at random every 1–3 s, and makes it jump higher
 * after a tap. Every landing calls JumpEnded, which scatters nearby balls. Once the animal has
 * been in the toy for timeInToy seconds and is on the ground, it calls BeginRemove.
 */
using UnityEngine;

public class ToyBallPit : ToyBase
{

    public GameObject prefabBall;
    public int ballCount;
    public BallPitBall[] balls;
    public float ballForce;
    public float jumpVelocity = 5;
    public float lowJumpVelocity = 4;
    public float walkDistance = 0.8f;
    float gravity = -9.81f;
    float midairY;
    int walkDir = 1;
    float walkX;
    bool midair;
    float velocity;
    bool snapped;
    float jumpDelay;
    float lowJumpDelay;
    public float rotationLimit = 15;
    public float speedMultiplier = 2;
    public GameObject ballCover;
    float coverTime = 1f;
    /// <summary>
    /// Set by a tap and cleared when the jump starts.
    /// </summary>
    bool triggerJump; //only jumps when interacting with it
    bool hadAnimal;
    /// <summary>
    /// Marks the current jump as a random hop, which halves the scatter force.
    /// </summary>
    bool isLowJump;
    // Start is called before the first frame update
    void Start()
    {
        // Ball i sits in column i % 8 and row i / 8, at x = col × 0.3 − 1 and y = row × 0.6. For
        // example, ball 9 is at (−0.7, +0.6), and every ball is 0.6 forward in z.
        balls = new BallPitBall[ballCount];
        int row = 8;
        int col = 0;
        int rowJump = 0;
        float spacing = 0.3f;
        for (int i = 0; i < ballCount; i++)
        {
            Vector3 pos = transform.position;
            pos.x += col * spacing - 1f;
            pos.y += rowJump * spacing * 2f;
            pos.z += 0.6f;
            GameObject obj = Instantiate(prefabBall, pos, Quaternion.identity, World.instance.gameParent);
            balls[i] = obj.GetComponent<BallPitBall>();
            balls[i].pit = transform;
            col++;

            if (col >= row)
            {
                rowJump++;
                col = 0;
            }
        }
    }

    public override void OnTouch(DorvaraTouch _touch)
    {
        // A tap while an animal is inside idles it if it is on the ground, queues a full jump and
        // resets equipedTimer, so taps extend its stay.
        base.OnTouch(_touch);
        if (animal != null)
        {
            if (!midair)
            {
                animal.animController.PlayAni(animal.animList.Idle, true);
            }
            triggerJump = true;
            equipedTimer = 0;
        }
    }

    public override void Update()
    {
        base.Update();
        // The cover turns off once, when the first second has passed.
        if (coverTime > 0)
        {
            coverTime -= Time.deltaTime;
            if (coverTime <= 0)
            {
                ballCover.SetActive(false);
            }
        }
    }

    public override void JumpEnded()
    {
        // The index step is Random.Range(1, 3), which is 1 or 2, so roughly two thirds of the
        // balls are checked. Only balls within 1 unit are pushed, in a random upward direction. A
        // ballForce of 4 gives 4 after a tap jump and 2 after a hop.
        for (int i = 0, n = balls.Length; i < n; i += Random.Range(1, 3))
        {
            if (Vector3.Distance(balls[i].transform.position, transform.position) < 1f)
            {
                balls[i].rb.AddForce(
                    new Vector3(Random.Range(-1f, 1f), Random.Range(.5f, 1f), 0).normalized * ballForce * (isLowJump ? 0.5f : 1),
                    ForceMode.Impulse);
            }
        }
        SoundController.instance.PlaySound(Sounds.AnimalInBallPit,0.8f,true,transform.position.x);
    }

    public override void EquipedUpdate()
    {
        // Without an animal, the state is reset so that the next animal starts at the centre, on
        // the ground, and reinitialises its walk.
        if (animal == null)
        {
            hadAnimal = false;
            midairY = 0;
            walkX = 0;
            return;
        }

        if (midair)
        {
            // Steps the height and then the velocity each frame. With jumpVelocity 5 and gravity
            // −9.81, the peak is about 25 / 19.62 ≈ 1.27 and the animal is in the air for about
            // 1.02 s.
            midairY += velocity * Time.deltaTime;
            velocity += gravity * Time.deltaTime;
            if (midairY <= 0)
            {
                midairY = 0;
                // After a landing, a queued tap jump waits 0.5 s.
                jumpDelay = 0.5f;
                midair = false;
                JumpEnded();
                animal.animController.PlayAni(walkDir > 0 ? animal.animList.WalkRight : animal.animList.WalkLeft, true);
                animal.skeletonAnimation.timeScale = 1f;
                isLowJump = false;
            }
        }else{
            if (triggerJump)
            {
                jumpDelay -= Time.deltaTime;
                if (jumpDelay <= 0)
                {
                    velocity = jumpVelocity;
                    midairY = 0;
                    midair = true;

                    SoundController.instance.PlaySound(Sounds.AnimalJump, 2f, true, transform.position.x);
                    SoundController.instance.PlaySound(Sounds.BallPitWalk, 0.8f, true, transform.position.x);

                    triggerJump = false;

                    animal.animController.PlayAni(animal.animList.InTheAir, true);
                }
            }else{
                // On the first frame with this animal, starts the walk animation and picks the
                // first hop delay.
                if (!hadAnimal)
                {
                    animal.animController.PlayAni(walkDir > 0 ? animal.animList.WalkRight : animal.animList.WalkLeft, true);
                    
                    animal.skeletonAnimation.timeScale = 1f;
                    lowJumpDelay = Random.Range(1f,3f);
                }
                // Hops happen by themselves every 1–3 s while the animal walks with no tap jump
                // queued.
                lowJumpDelay -= Time.deltaTime;
                if (lowJumpDelay <= 0)
                {
                    velocity = lowJumpVelocity;
                    midairY = 0;
                    midair = true;

                    SoundController.instance.PlaySound(Sounds.AnimalJump, 2f, true, transform.position.x);
                    SoundController.instance.PlaySound(Sounds.BallPitWalk, 0.8f, true, transform.position.x);

                    isLowJump = true;

                    animal.animController.PlayAni(animal.animList.InTheAir, true);

                    lowJumpDelay = Random.Range(1f,3f);
                }
                // walkX moves 1 unit per second and turns around at ±1, so with walkDistance 0.8
                // the animal moves up to 0.8 either side of the snap point. A full pass takes 2 s,
                // and walking pauses while the animal is in the air or a tap jump is pending.
                walkX += walkDir * Time.deltaTime;
                if (walkX >= 1)
                {
                    walkDir = -1;
                    walkX = 1;
                    animal.animController.PlayAni(animal.animList.WalkLeft, true);
                    SoundController.instance.PlaySound(Sounds.BallPitWalk, 0.8f, true, transform.position.x);
                    animal.skeletonAnimation.timeScale = 1f;
                }else if (walkX <= -1)
                {
                    walkDir = 1;
                    walkX = -1;
                    SoundController.instance.PlaySound(Sounds.BallPitWalk, 0.8f, true, transform.position.x);
                    animal.animController.PlayAni(animal.animList.WalkRight, true);
                    animal.skeletonAnimation.timeScale = 1f;
                }
            }
        }

        if (midair)
        {
            // The position is rebuilt from the snap point every frame, so nothing else can move
            // the animal while it is in the pit.
            animal.transform.position = toySnapPosition.position + Vector3.up * midairY + Vector3.right * walkX * walkDistance;
            animal.transform.rotation = Quaternion.identity;
        }
        else
        {
            animal.transform.position = toySnapPosition.position + Vector3.right * walkX * walkDistance;
            animal.transform.rotation = Quaternion.identity;
        }

        hadAnimal = true;
        equipedTimer += Time.deltaTime;
        // Removal waits until the animal is on the ground, so it never leaves mid-jump.
        if (equipedTimer >= timeInToy && !midair)
        {
            BeginRemove();
        }
    }

    public override void BeginRemove()
    {
        base.BeginRemove();
        // Re-centres the walk, delays any next tap jump by 0.5 s and drops any pending tap jump.
        equipedTimer = 0;
        walkX = 0;
        jumpDelay = 0.5f;
        hadAnimal = false;
        triggerJump = false;
    }
}
