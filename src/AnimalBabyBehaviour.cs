/*
 * Runs one baby animal from egg to newborn to adult, saving its progress in SavedData under keys
 * that end with the animal id. Start registers the object with World, builds the Spine
 * controllers, restores saved counters, state and status, then calls Init. Init shows the skeleton
 * for the current life stage and ends in ChangeType, and it is called again each time the life
 * type advances. Update animates the pop-in, counts down the egg timer, turns taps into cracks and
 * hatching, and cycles a newborn through eating, sleeping and hunger. The touch handlers count egg
 * taps or turn a grown newborn into an adult AnimalBehaviour, after which this object is
 * destroyed.
 */
using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using CalneNor;
using UnityEngine;

public class AnimalBabyBehaviour : MonoBehaviour
{
	/// <summary>
	/// Current activity of the baby, saved as "babyStatus"+id each time ChangeStatus sets it.
	/// </summary>
	public AnimalBabyStatus status;

	/// <summary>
	/// Saved as "babyState"+id by ChangeState. CanGrow is the gate that lets taps crack the egg and
	/// lets a newborn be touched into an adult.
	/// </summary>
	private AnimalBabyState state;

	/// <summary>
	/// Sub-phase of the newborn feeding cycle that Update advances whenever eatStateTimer runs out.
	/// </summary>
	private AnimalBabyEatState eatState;

	public AnimalData animalData;

	private AnimalLifeTypes type;

	public AudioSource source;

	/// <summary>
	/// Seconds left in the current eatState phase. It is only decremented while eatState is not
	/// None.
	/// </summary>
	private float eatStateTimer;

	public Timer timer;

	private float hatchTimer;

	private float eggHintTimer;

	public int tapToHatchCount;

	/// <summary>
	/// Taps counted so far, saved per id. A value from 1 to tapToHatchCount selects the "crack"+n
	/// attachment, and reaching tapToHatchCount hatches the egg.
	/// </summary>
	private int tapToHatchCounter;

	/// <summary>
	/// Half-second window after a counted tap. Sound and egg FX still play on every tap, but only
	/// one tap per window is added to the counter.
	/// </summary>
	private float tapToHatchCooldown;

	public int feedToGrowCount;

	/// <summary>
	/// Raised each time the status becomes Eat. After a sleep, Update compares it with
	/// feedToGrowCount to decide whether the newborn can grow.
	/// </summary>
	private int feedToGrowCounter;

	public SkeletonAnimation eggSpine;

	public AnimationReferenceAsset eggIdle;

	public AnimationReferenceAsset eggHatch;

	private SpineAni eggIdleAni;

	private SpineAni eggHatchAni;

	public SkeletonAnimation newbornSpine;

	public AnimationReferenceAsset newbornAwake;

	public AnimationReferenceAsset newbornEat;

	public AnimationReferenceAsset newbornSleep;

	public AnimationReferenceAsset newbornEatEnd;

	public AnimationReferenceAsset newbornSleepEnd;

	private SpineAni newbornAwakeAni;

	private SpineAni newbornEatAni;

	private SpineAni newbornSleepAni;

	private SpineAni newbornEatEndAni;

	private SpineAni newbornSleepEndAni;

	/// <summary>
	/// Skeleton currently shown, either the egg or the newborn, as chosen by Init.
	/// </summary>
	private SkeletonAnimation currentSpineObj;

	private SpineAnimationsController eggAnimator;

	private SpineAnimationsController newbornAnimator;

	[SpineSkin("", "skeletonDataAsset", true, false)]
	private string skinName = "default";

	public float minEatTime;

	public float maxEatTime;

	public float minSleepTime;

	public float maxSleepTime;

	public ParticleSystem FXStarExplosion;

	public GameObject prefabFXEgg;

	public MindBubble mindBubble;

	private float affectionTimer;

	/// <summary>
	/// Seconds the ShowAffection state lasts before Update makes the newborn interactive and
	/// hungry.
	/// </summary>
	public float affectionTime = 3f;

	public Hint tapHint;

	/// <summary>
	/// Pop-in progress, raised by 4 per second in Update, so the object grows from the zero scale
	/// set in Awake to full size in about 0.25 s.
	/// </summary>
	private float scale;

	/// <summary>
	/// Track entry of the egg hatch animation. Update replays it whenever it completes, so the egg
	/// keeps jumping until it hatches.
	/// </summary>
	private TrackEntry eggJump;

	private void OnDestroy()
	{
		// Counterpart of the registration in Awake.
		World.instance.babyAnimals.Remove(this);
	}

	private void Awake()
	{
		World.instance.babyAnimals.Add(this);
		// Starts invisible so that Update can scale it up.
		base.transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		// Kept in the newborns list until Init turns it into an adult.
		World.instance.newborns.Add(this);
		this.status = AnimalBabyStatus.Idle;
		this.eggAnimator = new SpineAnimationsController(this.eggSpine);
		this.eggSpine.Initialize(false);
		this.InitEggAnimations();
		this.newbornAnimator = new SpineAnimationsController(this.newbornSpine);
		this.newbornSpine.Initialize(false);
		this.InitNewbornAnimations();
		// Places the object at the ground height World derives from its depth.
		Vector3 position = base.transform.position;
		position.y = World.instance.GetYFromZ(position.z);
		base.transform.position = position;
		// With no assigned data, falls back to a cat egg whose id is read from "catNumber".
		if (this.animalData == null)
		{
			AnimalData animalData = new AnimalData();
			animalData.Init(AnimalTypes.cat, AnimalLifeTypes.Egg);
			animalData.id = SavedData.GetInt("catNumber", 0);
			this.SetAnimalData(animalData);
		}
		// Every restore key ends with the id, so this must run after animalData is set. The
		// defaults apply when nothing has been saved.
		this.tapToHatchCounter = SavedData.GetInt("tapToHatchCounter" + this.animalData.id, 0);
		this.feedToGrowCounter = SavedData.GetInt("feedToGrowCounter" + this.animalData.id, 0);
		this.state = (AnimalBabyState)SavedData.GetInt("babyState" + this.animalData.id, 1);
		this.status = (AnimalBabyStatus)SavedData.GetInt("babyStatus" + this.animalData.id, 1);
		// Runs last so the restored counters, state and status drive the setup.
		this.Init(this.animalData);
	}

	public void PlaySound(Sounds sound)
	{
		AudioClip[] clips = SoundController.instance.sounds[(int)sound].clips;
		// The integer overload of Random.Range excludes its upper bound, so the index stays
		// between 0 and Length-1.
		this.source.PlayOneShot(clips[UnityEngine.Random.Range(0, clips.Length)]);
	}

	private void InitEggAnimations()
	{
		this.eggIdleAni = this.eggAnimator.AddRef(this.eggIdle, 0);
		this.eggHatchAni = this.eggAnimator.AddRef(this.eggHatch, 0);
	}

	private void InitNewbornAnimations()
	{
		this.newbornAwakeAni = this.newbornAnimator.AddRef(this.newbornAwake, 0);
		this.newbornEatAni = this.newbornAnimator.AddRef(this.newbornEat, 0);
		this.newbornSleepAni = this.newbornAnimator.AddRef(this.newbornSleep, 0);
		this.newbornEatEndAni = this.newbornAnimator.AddRef(this.newbornEatEnd, 0);
		this.newbornSleepEndAni = this.newbornAnimator.AddRef(this.newbornSleepEnd, 0);
	}

	public void SetAnimalData(AnimalData _animalData)
	{
		this.animalData = _animalData;
	}

	/// <summary>
	/// Rebuilds the visuals and bookkeeping for the life type held in the data. It hides both
	/// skeletons first and shows only the one picked below.
	/// </summary>
	public void Init(AnimalData _animalData)
	{
		this.type = _animalData.lifeType;
		this.eggSpine.gameObject.SetActive(false);
		this.newbornSpine.gameObject.SetActive(false);
		// The key is the animal type name. A stored 0 or no value at all plays the egg appearance
		// effect and sound, and the next line then stores the life type under the same key.
		if (SavedData.GetInt(this.animalData.type.ToString(), 0) == 0)
		{
			UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
			SoundController.instance.PlaySound(Sounds.AnimalEggAppear, 1f, false, 0f, 0f);
		}
		SavedData.SetInt(this.animalData.type.ToString(), (int)this.type);
		World.instance.SavePosition(this.animalData.type.ToString(), base.transform.position);
		if (this.type != AnimalLifeTypes.Egg)
		{
			if (this.type != AnimalLifeTypes.Newborn)
			{
				if (this.type == AnimalLifeTypes.Adult)
				{
					// When no adult exists yet, two item gifts are created, with ToyGiftIndex set
					// to 1 and then 2 before each one.
					if (World.instance.animals.Count == 0)
					{
						SavedData.SetInt("ToyGiftIndex", 1);
						World.instance.CreateGift(GiftboxType.ItemLevel, true, base.transform.position);
						SavedData.SetInt("ToyGiftIndex", 2);
						World.instance.CreateGift(GiftboxType.ItemLevel, true, base.transform.position);
					}
					SavedData.SetInt("GamesUnlocked", 1);
					World.instance.uiGames.SetActive(true);
					// The adult is a new AnimalBehaviour built from the same data. This baby
					// leaves the World lists and is destroyed, but the rest of Init still runs in
					// this call because Unity defers Destroy.
					GameObject adultObject = UnityEngine.Object.Instantiate<GameObject>(World.instance.prefabAnimal, base.transform.position, Quaternion.identity, World.instance.gameParent);
					AnimalBehaviour adult = adultObject.GetComponent<AnimalBehaviour>();
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					adult.Init(this.animalData);
					adult.InitStart();
					SoundController.instance.PlaySound(Sounds.AnimalBirthday, 1f, false, 0f, 0f);
					World.AddNewAnimal(adultObject.GetComponent<AnimalBehaviour>());
					World.instance.newborns.Remove(this);
					World.instance.newbornsHatched.Remove(this);
					World.instance.ActivateMilkBottleUI();
					UnityEngine.Object.Instantiate<GameObject>(World.instance.prefabStarExplode, base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				// A saved baby type that is not yet Newborn means this is a fresh hatch: show
				// affection with a heart bubble and stars. ChangeType at the end then saves
				// Newborn, so a later load takes the else branch and replays the saved status and
				// state.
				string key = "babyType" + this.animalData.id;
				string savedType = SavedData.GetString(key, AnimalLifeTypes.Egg.ToString());
				if (savedType != AnimalLifeTypes.Newborn.ToString())
				{
					this.ChangeState(AnimalBabyState.ShowAffection);
					this.mindBubble.Show((int)MindBubbleState.Heart, 1.5f, false);
					this.PlayStarEffect();
					this.ChangeStatus(AnimalBabyStatus.Idle);
				}
				else
				{
					this.ChangeStatus(this.status);
					this.ChangeState(this.state);
				}
				World.instance.newbornsHatched.Add(this);
				this.currentSpineObj = this.newbornSpine;
			}
		}
		else
		{
			this.currentSpineObj = this.eggSpine;
			this.eggAnimator.PlayAni(this.eggIdleAni, true);
			// Restores the crack drawn before a reload. A counter of 0 shows no crack.
			if (this.tapToHatchCounter > 0 && this.tapToHatchCounter <= this.tapToHatchCount)
			{
				this.currentSpineObj.Skeleton.SetAttachment("crack", "crack" + this.tapToHatchCounter);
			}
		}
		this.currentSpineObj.gameObject.SetActive(true);
		this.skinName = this.animalData.type.ToString();
		// Applies the skin, resets slots to the setup pose and applies the animation state, so the
		// new look shows at once.
		this.currentSpineObj.Skeleton.SetSkin(this.skinName);
		this.currentSpineObj.Skeleton.SetSlotsToSetupPose();
		this.currentSpineObj.AnimationState.Apply(this.currentSpineObj.Skeleton);
		this.ChangeType(this.type);
	}

	/// <summary>
	/// Saves the status and starts the animation and timers for it. Eat gives a fixed 6 s timer.
	/// Sleep draws two separate random durations, one to queue the wake-up animation and one for
	/// eatStateTimer, so the two can differ.
	/// </summary>
	public void ChangeStatus(AnimalBabyStatus _status)
	{
		this.status = _status;
		SavedData.SetInt("babyStatus" + this.animalData.id, (int)this.status);
		switch (this.status)
		{
		case AnimalBabyStatus.Idle:
		{
			if (this.type != AnimalLifeTypes.Egg)
			{
				if (this.type == AnimalLifeTypes.Newborn)
				{
					this.newbornAnimator.PlayAni(this.newbornAwakeAni, true);
				}
			}
			else
			{
				this.eggAnimator.PlayAni(this.eggIdleAni, true);
			}
			break;
		}
		case AnimalBabyStatus.Eat:
			this.mindBubble.Show((int)MindBubbleState.Happy, 0f, false);
			SoundController.instance.PlaySound(Sounds.BabyEating, 1f, false, 0f, 0f);
			this.feedToGrowCounter++;
			SavedData.SetInt("feedToGrowCounter" + this.animalData.id, this.feedToGrowCounter);
			this.newbornAnimator.PlayAni(this.newbornEatAni, true);
			this.eatState = AnimalBabyEatState.Eating;
			this.eatStateTimer = 6f;
			break;
		case AnimalBabyStatus.Sleep:
			this.newbornAnimator.PlayAni(this.newbornSleepAni, true);
			this.newbornAnimator.AddToPlaySequence(this.newbornSleepEndAni, false, UnityEngine.Random.Range(this.minSleepTime, this.maxSleepTime));
			this.eatState = AnimalBabyEatState.Sleep;
			this.eatStateTimer = UnityEngine.Random.Range(this.minSleepTime, this.maxSleepTime);
			break;
		case AnimalBabyStatus.Hungry:
			this.mindBubble.Show((int)MindBubbleState.BabyEat, 0f, false);
			this.newbornAnimator.PlayAni(this.newbornAwakeAni, true);
			World.instance.ActivateMilkBottleUI();
			break;
		}
	}

	/// <summary>
	/// Saves the life type as "babyType"+id, which Init reads to tell a fresh hatch from a reload.
	/// A newborn hides the timer. An egg starts or restores its hatch countdown.
	/// </summary>
	private void ChangeType(AnimalLifeTypes _type)
	{
		SavedData.SetString("babyType" + this.animalData.id, this.type.ToString());
		if (_type != AnimalLifeTypes.Egg)
		{
			if (_type == AnimalLifeTypes.Newborn)
			{
				this.timer.Hide();
				World.instance.ActivateMilkBottleUI();
			}
		}
		else
		{
			// On the first run the countdown length is read from timersEggHatch at index id, and
			// the target time is saved. Later runs parse that saved time back and apply any saved
			// skip minutes.
			if (SavedData.GetInt("EggHatching" + this.animalData.id, 0) == 0)
			{
				this.timer.SetTime(TimeSpan.FromSeconds(World.instance.timersEggHatch[this.animalData.id]), false, "EggStart" + this.animalData.id);
				SavedData.SetString("Egg" + this.animalData.id, this.timer.targetTime.ToString());
				SavedData.SetInt("EggHatching" + this.animalData.id, 1);
			}
			else
			{
				string savedTime = SavedData.GetString("Egg" + this.animalData.id, null);
				int skipMinutes = SavedData.GetInt("EggSkipMinutes" + this.animalData.id, 0);
				DateTime targetTime = DateTime.Parse(savedTime);
				this.timer.Show();
				this.timer.SetSkipMinutes(skipMinutes);
				this.timer.SetTime(targetTime, true, "EggStart" + this.animalData.id);
			}
		}
	}

	/// <summary>
	/// Saves the state. A newborn that reaches CanGrow also shows the grow-up bubble.
	/// </summary>
	private void ChangeState(AnimalBabyState _state)
	{
		this.state = _state;
		SavedData.SetInt("babyState" + this.animalData.id, (int)this.state);
		if (this.type == AnimalLifeTypes.Newborn && this.state == AnimalBabyState.CanGrow)
		{
			this.mindBubble.Show((int)MindBubbleState.Growup, 0f, false);
		}
	}

	/// <summary>
	/// For an egg, a tap opens the speed-up popup while the target time, moved earlier by the skip
	/// minutes, is still ahead. For example, with 10 skip minutes and a target 15 minutes away,
	/// Now+10 is before the target, so the popup opens. In CanGrow, taps are counted for hatching.
	/// For a newborn in CanGrow, a tap makes it an adult.
	/// </summary>
	public void OnTouch(DorvaraTouch _touch)
	{
		if (this.type != AnimalLifeTypes.Egg)
		{
			if (this.type == AnimalLifeTypes.Newborn)
			{
				if (this.state == AnimalBabyState.CanGrow)
				{
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					this.Init(this.animalData);
					if (SavedData.GetInt("FirstGiftCoins", 0) == 0)
					{
						World.instance.CreateGift(GiftboxType.Coins, true, base.transform.position);
						SavedData.SetInt("FirstGiftCoins", 1);
					}
				}
			}
		}
		else
		{
			if (System.DateTime.Now.AddMinutes(this.timer.skipMinutes) < this.timer.targetTime && this.state != AnimalBabyState.CanGrow)
			{
				World.instance.OpenWatchAdToSpeedUpPopUp(this);
			}
			if (this.state == AnimalBabyState.CanGrow)
			{
				SoundController.instance.PlaySound(Sounds.EggCrack, 1f, false, 0f, 0f);
				UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
				if (this.tapToHatchCooldown <= 0f)
				{
					this.tapToHatchCooldown = 0.5f;
					this.tapToHatchCounter++;
					SavedData.SetInt("tapToHatchCounter" + this.animalData.id, this.tapToHatchCounter);
				}
			}
		}
	}

	/// <summary>
	/// Same as the overload above, but it asks the timer whether it is done instead of comparing
	/// times itself.
	/// </summary>
	public void OnTouch()
	{
		if (this.type != AnimalLifeTypes.Egg)
		{
			if (this.type == AnimalLifeTypes.Newborn)
			{
				if (this.state == AnimalBabyState.CanGrow)
				{
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					this.Init(this.animalData);
					if (SavedData.GetInt("FirstGiftCoins", 0) == 0)
					{
						World.instance.CreateGift(GiftboxType.Coins, true, base.transform.position);
						SavedData.SetInt("FirstGiftCoins", 1);
					}
				}
			}
		}
		else
		{
			if (!this.timer.IsDone() && this.state != AnimalBabyState.CanGrow)
			{
				World.instance.OpenWatchAdToSpeedUpPopUp(this);
			}
			if (this.state == AnimalBabyState.CanGrow)
			{
				SoundController.instance.PlaySound(Sounds.EggCrack, 1f, false, 0f, 0f);
				UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
				if (this.tapToHatchCooldown <= 0f)
				{
					this.tapToHatchCooldown = 0.5f;
					this.tapToHatchCounter++;
					SavedData.SetInt("tapToHatchCounter" + this.animalData.id, this.tapToHatchCounter);
				}
			}
		}
	}

	private void PlayStarEffect()
	{
		this.FXStarExplosion.Play();
	}

	/// <summary>
	/// Clearing eatState stops the feeding cycle in Update. The Idle status plays the awake loop
	/// while the grow-up bubble waits for a tap.
	/// </summary>
	private void NewbornCanGrow()
	{
		this.ChangeState(AnimalBabyState.CanGrow);
		this.ChangeStatus(AnimalBabyStatus.Idle);
		this.eatState = AnimalBabyEatState.None;
	}

	private void Update()
	{
		if (this.scale < 1f)
		{
			// Grows toward 1 and clamps at 1, so the scale never overshoots.
			this.scale += Time.deltaTime * 4f;
			if (this.scale >= 1f)
			{
				this.scale = 1f;
			}
			base.transform.localScale = Vector3.one * this.scale;
		}
		if (this.tapToHatchCooldown > 0f)
		{
			this.tapToHatchCooldown -= Time.deltaTime;
		}
		if (this.type != AnimalLifeTypes.Egg)
		{
			if (this.type == AnimalLifeTypes.Newborn)
			{
				if (this.state != AnimalBabyState.ShowAffection)
				{
					if (this.state == AnimalBabyState.CanInteract)
					{
						if (this.mindBubble.IsShowing())
						{
							// Keeps the bubble just above the rendered height of the current pose.
							float y = this.newbornSpine.GetComponent<MeshRenderer>().bounds.size.y;
							this.mindBubble.transform.localPosition = new Vector3(0f, y, -3f);
						}
						if (this.eatState != AnimalBabyEatState.None)
						{
							this.eatStateTimer -= Time.deltaTime;
						}
						// Cycle: Eat 6 s, then EatEnd 2 s, then Sleep for a random time, or
						// CanGrow at once in tutorial mode. After the sleep it goes to CanGrow if
						// enough feeds were counted, otherwise to Hungry. Hungry sets eatState to
						// None, so nothing changes here until the status becomes Eat again.
						if (this.eatStateTimer <= 0f)
						{
							if (this.eatState == AnimalBabyEatState.Eating)
							{
								this.newbornAnimator.PlayAni(this.newbornEatEndAni, false);
								this.eatState = AnimalBabyEatState.EatingEnd;
								this.eatStateTimer = 2f;
							}
							else
							{
								if (this.eatState == AnimalBabyEatState.EatingEnd)
								{
									if (World.tutorialMode)
									{
										this.NewbornCanGrow();
									}
									else
									{
										this.ChangeStatus(AnimalBabyStatus.Sleep);
									}
								}
								else
								{
									if (this.eatState == AnimalBabyEatState.Sleep)
									{
										if (this.feedToGrowCounter >= this.feedToGrowCount)
										{
											this.NewbornCanGrow();
										}
										else
										{
											this.eatState = AnimalBabyEatState.None;
											this.ChangeStatus(AnimalBabyStatus.Hungry);
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// After affectionTime seconds, 3 by default, the newborn becomes interactive
					// and hungry, and the milk bottle UI is activated.
					this.affectionTimer += Time.deltaTime;
					if (this.affectionTimer > this.affectionTime)
					{
						this.ChangeState(AnimalBabyState.CanInteract);
						this.ChangeStatus(AnimalBabyStatus.Hungry);
						World.instance.ActivateMilkBottleUI();
					}
				}
			}
		}
		else
		{
			// Once the countdown finishes, the egg starts its hatch jump and enters CanGrow, which
			// lets taps count.
			if (this.timer.IsDone())
			{
				this.timer.Hide();
				this.eggJump = this.eggAnimator.PlayAni(this.eggHatchAni, false);
				this.ChangeState(AnimalBabyState.CanGrow);
			}
			if (this.mindBubble.IsShowing())
			{
				float y = this.eggSpine.GetComponent<MeshRenderer>().bounds.size.y;
				this.mindBubble.transform.localPosition = new Vector3(0f, y, -3f);
			}
			if (this.state == AnimalBabyState.CanGrow)
			{
				if (this.eggJump != null && this.eggJump.IsComplete)
				{
					this.eggJump = this.eggAnimator.PlayAni(this.eggHatchAni, false);
				}
				if (this.tapToHatchCounter > 0 && this.tapToHatchCounter <= this.tapToHatchCount)
				{
					this.currentSpineObj.Skeleton.SetAttachment("crack", "crack" + this.tapToHatchCounter);
				}
				// With tapToHatchCount 3, taps 1 and 2 show crack1 and crack2. The third tap shows
				// crack3 and then hatches in the same frame, where Init swaps the egg skeleton for
				// the newborn.
				if (this.tapToHatchCounter >= this.tapToHatchCount)
				{
					SoundController.instance.PlaySound(Sounds.EggHatch, 1f, false, 0f, 0f);
					this.animalData.lifeType = AnimalLifeTypes.Newborn;
					this.Init(this.animalData);
					// Removes a leftover grow-up bubble so it does not carry over to the newborn.
					if (this.mindBubble.IsShowing() && this.mindBubble.bubleType == MindBubbleType.GrowUp)
					{
						this.mindBubble.Hide();
					}
				}
			}
		}
	}
}
