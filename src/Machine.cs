/*
 * Runs the matching machine. Animals dropped into the two pods are checked against MatchingScheme,
 * and the Spine animation shows a correct or wrong result. Tapping a correct pair (BeginMatching)
 * starts a fixed countdown in Update, which then releases both animals and spawns an egg of the
 * matched type. The pod contents and the active flag are saved through SavedData, so Start can
 * resume an unfinished run after a restart. Update also watches the pods every frame and empties a
 * slot as soon as its animal is no longer in the InPod state.
 */
using UnityEngine;
using Spine.Unity;
using CalneNor;

public class Machine : MonoBehaviour
{
    /// <summary>
    /// Seconds from BeginMatching until the egg appears; Update compares workingTimer against it.
    /// </summary>
    private float workingTime = 2f;
    public Timer timer;
    public Transform pod1Snap;
    public Transform pod2Snap;
    public Transform transformClouds;

    private AnimalBehaviour animal1;
    private AnimalBehaviour animal2;

    public AnimationReferenceAsset machineIdle;
    public AnimationReferenceAsset machineIdleQuestionMark;
    public AnimationReferenceAsset machineCorrect;
    public AnimationReferenceAsset machineWrong;
    public AnimationReferenceAsset machineProcessing;

    private SpineAni machineIdleAni;
    private SpineAni machineIdleQuestionMarkAni;
    private SpineAni machineCorrectAni;
    private SpineAni machineWrongAni;
    private SpineAni machineProcessingAni;

    public SkeletonAnimation machineSpineObj;
    private SpineAnimationsController animator;

    [HideInInspector]
    public MachineResults result;
    /// <summary>
    /// Egg type from the last displayResult that had both pods full. It is not saved, so a resumed
    /// run rebuilds it from the saved animal ids.
    /// </summary>
    private AnimalTypes matchingResult;

    private float cloudsHideTimer = 0f;

    public Hint tapHint;
    public PopupMatchingHint matchingHint;

    public bool working;
    private float workingTimer;

    void Start()
    {
        // Puts the machine at the height World gives for its depth, so it stands on the floor at
        // its z.
        var tempPos = transform.position;
        tempPos.y = World.instance.GetYFromZ(tempPos.z);
        transform.position = tempPos;

        result = MachineResults.Waiting;
        machineSpineObj.Initialize(false);
        InitAnimations();

        transformClouds.gameObject.SetActive(false);

        // A saved active run is resumed: each animal is found by its saved id and put back, and
        // working stays true so Update finishes the countdown and spawns the egg. If an id finds
        // no animal, that pod stays empty, and the countdown needs both pods filled.
        if (SavedData.GetInt("MatchingMachineActive", 0) == 1)
        {
            working = true;
            animal1 = World.instance.FindAnimalByID(SavedData.GetInt("MatchingAnimal1", 0));
            animal2 = World.instance.FindAnimalByID(SavedData.GetInt("MatchingAnimal2", 0));

            if (animal1 != null)
                putAnimalInPod1(animal1);
            if (animal2 != null)
                putAnimalInPod2(animal2);

            displayResult();
        }
        else
        {
            timer.Hide();
        }

        SetMachineIdleAnim();
    }

    void InitAnimations()
    {
        animator = new SpineAnimationsController(machineSpineObj);
        machineIdleAni = animator.AddRef(machineIdle, 0);
        machineIdleQuestionMarkAni = animator.AddRef(machineIdleQuestionMark, 0);
        machineCorrectAni = animator.AddRef(machineCorrect, 0);
        machineWrongAni = animator.AddRef(machineWrong, 0);
        machineProcessingAni = animator.AddRef(machineProcessing, 0);
    }

    public Vector3 getPod1Pos()
    {
        return pod1Snap.transform.position;
    }

    public Vector3 getPod2Pos()
    {
        return pod2Snap.transform.position;
    }

    public bool isPod1Ocupied()
    {
        return animal1 != null;
    }

    public bool isPod2Ocupied()
    {
        return animal2 != null;
    }

    public void putAnimalInPod1(AnimalBehaviour animal)
    {
        // The slot is filled before displayResult, so dropping the second animal is evaluated at
        // once. The pod's collider stays off until Update sees the animal leave or the run ends.
        animal1 = animal;
        animal.PutInside(getPod1Pos());
        displayResult();
        pod1Snap.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        animal.machinePod = pod1Snap.gameObject;
        SoundController.instance.PlaySound(Sounds.AnimalDrop, 1f, true, transform.position.x, 0f);
    }

    public void putAnimalInPod2(AnimalBehaviour animal)
    {
        animal.rb.isKinematic = true;
        animal2 = animal;
        animal.PutInside(getPod2Pos());
        displayResult();
        pod2Snap.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        animal.machinePod = pod2Snap.gameObject;
        SoundController.instance.PlaySound(Sounds.AnimalDrop, 1f, true, transform.position.x, 0f);
    }

    public void OnTouch(DorvaraTouch _touch)
    {
    }

    void displayResult()
    {       
        if (animal1 != null && animal2 != null)
        {
            // The order of the two animals does not matter, because TryMatch checks both slots of
            // each combination.
            matchingResult = MatchingScheme.instance.TryMatch(animal1.animalData.type, animal2.animalData.type);

            // A pair counts as correct only if it maps to a type and no animal of that type exists
            // yet. The Spine "eggs" slot then shows the attachment named after that enum value;
            // for example, result X shows attachment "X".
            if (matchingResult != AnimalTypes.None && !World.instance.AnimalExists(matchingResult))
            {
                machineSpineObj.skeleton.SetAttachment("eggs", matchingResult.ToString());
                SetResultCorrect();
            }
            else
            {
                SetResultWrong();
            }
        }
        else
        {
            // With a pod empty, the egg preview is cleared and the idle look is restored.
            machineSpineObj.skeleton.SetAttachment("eggs", null);

#region Set Idle Animation
            SetMachineIdleAnim();
#endregion
        }
    }

    #region Idle and Sad Hints
    /// <summary>
    /// The question-mark idle plays only when the hint reports no required match but an optional
    /// one is possible; every other case gets the plain idle.
    /// </summary>
    public void SetMachineIdleAnim()
    {
        if (!matchingHint.CanMatch())
        {
            if (matchingHint.CanMatchOptional())
                animator.PlayAni(machineIdleQuestionMarkAni);
            else
                animator.PlayAni(machineIdleAni);
        }
        else
        {
            animator.PlayAni(machineIdleAni);
        }
    }
    #endregion

    void SetResultWrong()
    {
        animator.PlayAni(machineWrongAni);
        result = MachineResults.Wrong;
        SoundController.instance.PlaySound(Sounds.MachineNegative);

        // A wrong result shows the hint by itself only for the OptionalHint popup type; other
        // types wait for a tap on the machine.
        if (matchingHint.popupType == PopupType.OptionalHint)
        {
            matchingHint.TryShowHint();
        }
    }

    void SetResultCorrect()
    {
        animator.PlayAni(machineCorrectAni);
        result = MachineResults.Correct;
        SoundController.instance.PlaySound(Sounds.MachineApprove);
    }

    public void BeginMatching()
    {
        if (working == true)
            return;

        if (animal1 != null && animal2 != null)
        {
            // A correct pair starts the run. Turning off the touch colliders keeps both animals
            // from being picked up, and resetting result to Waiting means the pair must be judged
            // again before another run.
            if (result == MachineResults.Correct)
            {
                animal1.touchableCollider.enabled = false;
                animal2.touchableCollider.enabled = false;

                StartTimer();

                result = MachineResults.Waiting;
                working = true;
                SoundController.instance.PlaySound(Sounds.MachineClick);
                SoundController.instance.PlaySound(Sounds.MachineWorking);
            }
            else
            {
                // For a wrong or incomplete pair, a hint that is cooling down is forced back to
                // Inactive so the tap always tries to show it.
                if (matchingHint.state == PopupState.CoolDown)
                {
                    matchingHint.state = PopupState.Inactive;
                }
                matchingHint.TryShowHint();
            }
        }
        else
        {
            if (matchingHint.state == PopupState.CoolDown)
            {
                matchingHint.state = PopupState.Inactive;
            }
            matchingHint.TryShowHint();
        }
    }

    void StartTimer()
    {
        if (animal1 != null && animal2 != null)
        {
            animator.PlayAni(machineProcessingAni); //Set Working(different spine)
            var count = SavedData.GetInt("MatchingCount", 0);
            // Persisting the flag and both ids lets Start resume this run; the flag is cleared
            // again when the egg is created.
            SavedData.SetInt("MatchingMachineActive", 1);
            SavedData.SetInt("MatchingAnimal1", animal1.animalData.id);
            SavedData.SetInt("MatchingAnimal2", animal2.animalData.id);
            matchingHint.Hide();
        }
    }

    /// <summary>
    /// Clears only pod 1's slot; the pod collider and the result display are left as they are.
    /// </summary>
    public void Remove()
    {
        animal1 = null;
    }

    void Update()
    {
        // When an animal leaves its pod, that pod's collider is turned back on and the result is
        // re-evaluated, which clears the egg preview.
        if (animal1 != null && animal1.state != AnimalState.InPod)
        {
            animal1.machinePod.GetComponent<BoxCollider2D>().enabled = true;
            animal1 = null;
            displayResult();
        }
        if (animal2 != null && animal2.state != AnimalState.InPod)
        {
            animal2.machinePod.GetComponent<BoxCollider2D>().enabled = true;
            animal2 = null;
            displayResult();
        }

        if (animal1 != null && animal2 != null)
        {
            if (working == true) {
                workingTimer += Time.deltaTime;
            }

            // At workingTime (2 s), both animals get their colliders, physics and Walking state
            // back. The slots are cleared before the egg is built, so the next frame sees empty
            // pods.
            if (working == true && workingTimer >= workingTime)
            {
                //enable animals
                matchingHint.BeginCoolDown();
                workingTimer = 0;
                animal1.machinePod.GetComponent<BoxCollider2D>().enabled = true;
                animal2.machinePod.GetComponent<BoxCollider2D>().enabled = true;

                animal1.touchableCollider.enabled = true;
                animal2.touchableCollider.enabled = true;

                animal1.SetState(AnimalState.Walking);
                animal2.SetState(AnimalState.Walking);

                animal1.myCollider.enabled = true;
                animal1.rb.useGravity = true;
                animal1.rb.isKinematic = false;
                animal2.myCollider.enabled = true;
                animal2.rb.isKinematic = false;
                animal2.rb.useGravity = true;

                animal1 = null;
                animal2 = null;

                //create the egg
                var position = transform.position;
                // The egg is placed at World's egg x, at depth -0.5, with y taken from that depth.
                position.x = World.instance.GetEggXPos();
                position.z = -0.5f;
                position.y = World.instance.GetYFromZ(position.z);

                AnimalData data = new AnimalData();
                data.Init(matchingResult, AnimalLifeTypes.Egg);
                // The egg takes the current counter value before the increment. For example,
                // animalId 7 gives egg id 7, stores 7 under the type's "Number" key and saves
                // "AnimalId" as 8; the analytics event then reports 8.
                SavedData.SetInt(matchingResult + "Number", World.instance.animalId);
                data.id = World.instance.animalId++;
                SavedData.SetInt("AnimalId", World.instance.animalId);

                AnalyticsWrapper.TrackEventOnce("UsedMatchingMachine", "Used Matching Machine", World.instance.animalId.ToString());
                
                // The egg is spawned from the baby prefab under gameParent and receives the
                // Egg-stage data.
                GameObject go = Instantiate(World.instance.prefabAnimalBaby, position, Quaternion.identity, World.instance.gameParent);
                
                AnimalBabyBehaviour animalBaby = go.GetComponent<AnimalBabyBehaviour>();
                animalBaby.SetAnimalData(data);

                //reset system
                working = false;
                // Closes the run: the saved flag is cleared so a restart won't resume it, the
                // finished-match count goes up by one, and the hint is offered again.
                SetMachineIdleAnim();
                SavedData.SetInt("MatchingMachineActive", 0);
                SavedData.SetInt("MatchingCount", SavedData.GetInt("MatchingCount", 0) + 1);
                matchingHint.TryShowHint();
            }
        }
    }
}
