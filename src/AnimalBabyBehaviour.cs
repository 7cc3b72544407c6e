using DarkTonic.MasterAudio;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using CalneNor;
using UnityEngine;

public class AnimalBabyBehaviour : MonoBehaviour
{
	public AnimalBabyStatus status;

	private AnimalBabyState state;

	private AnimalBabyEatState eatState;

	public AnimalData animalData;

	private AnimalLifeTypes type;

	public AudioSource source;

	private float eatStateTimer;

	public Timer timer;

	private float hatchTimer;

	private float eggHintTimer;

	public int tapToHatchCount;

	private int tapToHatchCounter;

	private float tapToHatchCooldown;

	public int feedToGrowCount;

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

	public float affectionTime = 3f;

	public Hint tapHint;

	private float scale;

	private TrackEntry eggJump;

	private void OnDestroy()
	{
		World.instance.babyAnimals.Remove(this);
	}

	private void Awake()
	{
		World.instance.babyAnimals.Add(this);
		base.transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		World.instance.newborns.Add(this);
		this.status = AnimalBabyStatus.Idle;
		this.eggAnimator = new SpineAnimationsController(this.eggSpine);
		this.eggSpine.Initialize(false);
		this.InitEggAnimations();
		this.newbornAnimator = new SpineAnimationsController(this.newbornSpine);
		this.newbornSpine.Initialize(false);
		this.InitNewbornAnimations();
		Vector3 position = base.transform.position;
		position.y = World.instance.GetYFromZ(position.z);
		base.transform.position = position;
		bool flag = this.animalData == null;
		if (flag)
		{
			AnimalData animalData = new AnimalData();
			animalData.Init(AnimalTypes.cat, AnimalLifeTypes.Egg);
			animalData.id = SavedData.GetInt("catNumber", 0);
			this.SetAnimalData(animalData);
		}
		this.tapToHatchCounter = SavedData.GetInt("tapToHatchCounter" + this.animalData.id, 0);
		this.feedToGrowCounter = SavedData.GetInt("feedToGrowCounter" + this.animalData.id, 0);
		this.state = (AnimalBabyState)SavedData.GetInt("babyState" + this.animalData.id, 1);
		this.status = (AnimalBabyStatus)SavedData.GetInt("babyStatus" + this.animalData.id, 1);
		this.Init(this.animalData);
	}

	public void PlaySound(Sounds sound)
	{
		AudioClip[] clips = SoundController.instance.sounds[(int)sound].clips;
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

	public void Init(AnimalData _animalData)
	{
		this.type = _animalData.lifeType;
		this.eggSpine.gameObject.SetActive(false);
		this.newbornSpine.gameObject.SetActive(false);
		bool flag = SavedData.GetInt(this.animalData.type.ToString(), 0) == 0;
		if (flag)
		{
			UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
			SoundController.instance.PlaySound(Sounds.AnimalEggAppear, 1f, false, 0f, 0f);
		}
		SavedData.SetInt(this.animalData.type.ToString(), (int)this.type);
		World.instance.SavePosition(this.animalData.type.ToString(), base.transform.position);
		AnimalLifeTypes animalLifeTypes = this.type;
		AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
		if (animalLifeTypes2 != AnimalLifeTypes.Egg)
		{
			if (animalLifeTypes2 != AnimalLifeTypes.Newborn)
			{
				if (animalLifeTypes2 == AnimalLifeTypes.Adult)
				{
					bool flag2 = World.instance.animals.Count == 0;
					if (flag2)
					{
						SavedData.SetInt("ToyGiftIndex", 1);
						World.instance.CreateGift(GiftboxType.ItemLevel, true, base.transform.position);
						SavedData.SetInt("ToyGiftIndex", 2);
						World.instance.CreateGift(GiftboxType.ItemLevel, true, base.transform.position);
					}
					SavedData.SetInt("GamesUnlocked", 1);
					World.instance.uiGames.SetActive(true);
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(World.instance.prefabAnimal, base.transform.position, Quaternion.identity, World.instance.gameParent);
					AnimalBehaviour component = gameObject.GetComponent<AnimalBehaviour>();
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					component.Init(this.animalData);
					component.InitStart();
					SoundController.instance.PlaySound(Sounds.AnimalBirthday, 1f, false, 0f, 0f);
					World.AddNewAnimal(gameObject.GetComponent<AnimalBehaviour>());
					World.instance.newborns.Remove(this);
					World.instance.newbornsHatched.Remove(this);
					World.instance.ActivateMilkBottleUI();
					UnityEngine.Object.Instantiate<GameObject>(World.instance.prefabStarExplode, base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				string key = "babyType" + this.animalData.id;
				AnimalLifeTypes animalLifeTypes3 = AnimalLifeTypes.Egg;
				string @string = SavedData.GetString(key, animalLifeTypes3.ToString());
				animalLifeTypes3 = AnimalLifeTypes.Newborn;
				bool flag3 = @string != animalLifeTypes3.ToString();
				if (flag3)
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
			string text = "";
			bool flag4 = this.tapToHatchCounter > 0 && this.tapToHatchCounter <= this.tapToHatchCount;
			if (flag4)
			{
				text = "crack" + this.tapToHatchCounter;
				this.currentSpineObj.Skeleton.SetAttachment("crack", text);
			}
		}
		this.currentSpineObj.gameObject.SetActive(true);
		this.skinName = this.animalData.type.ToString();
		this.currentSpineObj.Skeleton.SetSkin(this.skinName);
		this.currentSpineObj.Skeleton.SetSlotsToSetupPose();
		this.currentSpineObj.AnimationState.Apply(this.currentSpineObj.Skeleton);
		this.ChangeType(this.type);
	}

	public void ChangeStatus(AnimalBabyStatus _status)
	{
		this.status = _status;
		SavedData.SetInt("babyStatus" + this.animalData.id, (int)this.status);
		switch (this.status)
		{
		case AnimalBabyStatus.Idle:
		{
			AnimalLifeTypes animalLifeTypes = this.type;
			AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
			if (animalLifeTypes2 != AnimalLifeTypes.Egg)
			{
				if (animalLifeTypes2 == AnimalLifeTypes.Newborn)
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

	private void ChangeType(AnimalLifeTypes _type)
	{
		SavedData.SetString("babyType" + this.animalData.id, this.type.ToString());
		AnimalLifeTypes animalLifeTypes = _type;
		AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
		if (animalLifeTypes2 != AnimalLifeTypes.Egg)
		{
			if (animalLifeTypes2 == AnimalLifeTypes.Newborn)
			{
				this.timer.Hide();
				World.instance.ActivateMilkBottleUI();
			}
		}
		else
		{
			bool flag = SavedData.GetInt("EggHatching" + this.animalData.id, 0) == 0;
			if (flag)
			{
				this.timer.SetTime(TimeSpan.FromSeconds((double)World.instance.timersEggHatch[this.animalData.id]), false, "EggStart" + this.animalData.id);
				SavedData.SetString("Egg" + this.animalData.id, this.timer.targetTime.ToString());
				SavedData.SetInt("EggHatching" + this.animalData.id, 1);
			}
			else
			{
				string @string = SavedData.GetString("Egg" + this.animalData.id, null);
				int @int = SavedData.GetInt("EggSkipMinutes" + this.animalData.id, 0);
				DateTime targetTime = DateTime.Parse(@string);
				this.timer.Show();
				this.timer.SetSkipMinutes(@int);
				this.timer.SetTime(targetTime, true, "EggStart" + this.animalData.id);
			}
		}
	}

	private void ChangeState(AnimalBabyState _state)
	{
		this.state = _state;
		SavedData.SetInt("babyState" + this.animalData.id, (int)this.state);
		bool flag = this.type == AnimalLifeTypes.Newborn && this.state == AnimalBabyState.CanGrow;
		if (flag)
		{
			this.mindBubble.Show((int)MindBubbleState.Growup, 0f, false);
		}
	}

	public void OnTouch(DorvaraTouch _touch)
	{
		AnimalLifeTypes animalLifeTypes = this.type;
		AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
		if (animalLifeTypes2 != AnimalLifeTypes.Egg)
		{
			if (animalLifeTypes2 == AnimalLifeTypes.Newborn)
			{
				bool flag = this.state == AnimalBabyState.CanGrow;
				if (flag)
				{
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					this.Init(this.animalData);
					bool flag2 = SavedData.GetInt("FirstGiftCoins", 0) == 0;
					if (flag2)
					{
						World.instance.CreateGift(GiftboxType.Coins, true, base.transform.position);
						SavedData.SetInt("FirstGiftCoins", 1);
					}
				}
			}
		}
		else
		{
			bool flag3 = System.DateTime.Now.AddMinutes(this.timer.skipMinutes) < this.timer.targetTime && this.state != AnimalBabyState.CanGrow;
			if (flag3)
			{
				World.instance.OpenWatchAdToSpeedUpPopUp(this);
			}
			bool flag4 = this.state == AnimalBabyState.CanGrow;
			if (flag4)
			{
				SoundController.instance.PlaySound(Sounds.EggCrack, 1f, false, 0f, 0f);
				UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
				bool flag5 = this.tapToHatchCooldown <= 0f;
				if (flag5)
				{
					this.tapToHatchCooldown = 0.5f;
					this.tapToHatchCounter++;
					SavedData.SetInt("tapToHatchCounter" + this.animalData.id, this.tapToHatchCounter);
				}
			}
		}
	}

	public void OnTouch()
	{
		AnimalLifeTypes animalLifeTypes = this.type;
		AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
		if (animalLifeTypes2 != AnimalLifeTypes.Egg)
		{
			if (animalLifeTypes2 == AnimalLifeTypes.Newborn)
			{
				bool flag = this.state == AnimalBabyState.CanGrow;
				if (flag)
				{
					this.animalData.lifeType = AnimalLifeTypes.Adult;
					this.Init(this.animalData);
					bool flag2 = SavedData.GetInt("FirstGiftCoins", 0) == 0;
					if (flag2)
					{
						World.instance.CreateGift(GiftboxType.Coins, true, base.transform.position);
						SavedData.SetInt("FirstGiftCoins", 1);
					}
				}
			}
		}
		else
		{
			bool flag3 = !this.timer.IsDone() && this.state != AnimalBabyState.CanGrow;
			if (flag3)
			{
				World.instance.OpenWatchAdToSpeedUpPopUp(this);
			}
			bool flag4 = this.state == AnimalBabyState.CanGrow;
			if (flag4)
			{
				SoundController.instance.PlaySound(Sounds.EggCrack, 1f, false, 0f, 0f);
				UnityEngine.Object.Instantiate<GameObject>(this.prefabFXEgg, base.transform.position, Quaternion.identity);
				bool flag5 = this.tapToHatchCooldown <= 0f;
				if (flag5)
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

	private void NewbornCanGrow()
	{
		this.ChangeState(AnimalBabyState.CanGrow);
		this.ChangeStatus(AnimalBabyStatus.Idle);
		this.eatState = AnimalBabyEatState.None;
	}

	private void Update()
	{
		bool flag = this.scale < 1f;
		if (flag)
		{
			this.scale += Time.deltaTime * 4f;
			bool flag2 = this.scale >= 1f;
			if (flag2)
			{
				this.scale = 1f;
			}
			base.transform.localScale = Vector3.one * this.scale;
		}
		bool flag3 = this.tapToHatchCooldown > 0f;
		if (flag3)
		{
			this.tapToHatchCooldown -= Time.deltaTime;
		}
		AnimalLifeTypes animalLifeTypes = this.type;
		AnimalLifeTypes animalLifeTypes2 = animalLifeTypes;
		if (animalLifeTypes2 != AnimalLifeTypes.Egg)
		{
			if (animalLifeTypes2 == AnimalLifeTypes.Newborn)
			{
				AnimalBabyState animalBabyState = this.state;
				AnimalBabyState animalBabyState2 = animalBabyState;
				if (animalBabyState2 != AnimalBabyState.ShowAffection)
				{
					if (animalBabyState2 == AnimalBabyState.CanInteract)
					{
						bool flag4 = this.mindBubble.IsShowing();
						if (flag4)
						{
							float y = this.newbornSpine.GetComponent<MeshRenderer>().bounds.size.y;
							this.mindBubble.transform.localPosition = new Vector3(0f, y, -3f);
						}
						bool flag5 = this.eatState != AnimalBabyEatState.None;
						if (flag5)
						{
							this.eatStateTimer -= Time.deltaTime;
						}
						bool flag6 = this.eatStateTimer <= 0f;
						if (flag6)
						{
							bool flag7 = this.eatState == AnimalBabyEatState.Eating;
							if (flag7)
							{
								this.newbornAnimator.PlayAni(this.newbornEatEndAni, false);
								this.eatState = AnimalBabyEatState.EatingEnd;
								this.eatStateTimer = 2f;
							}
							else
							{
								bool flag8 = this.eatState == AnimalBabyEatState.EatingEnd;
								if (flag8)
								{
									bool flag9 = World.tutorialMode;
									if (flag9)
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
									bool flag10 = this.eatState == AnimalBabyEatState.Sleep;
									if (flag10)
									{
										bool flag11 = this.feedToGrowCounter >= this.feedToGrowCount;
										if (flag11)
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
					this.affectionTimer += Time.deltaTime;
					bool flag12 = this.affectionTimer > this.affectionTime;
					if (flag12)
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
			bool flag13 = this.timer.IsDone();
			if (flag13)
			{
				this.timer.Hide();
				this.eggJump = this.eggAnimator.PlayAni(this.eggHatchAni, false);
				this.ChangeState(AnimalBabyState.CanGrow);
			}
			bool flag14 = this.mindBubble.IsShowing();
			if (flag14)
			{
				float y2 = this.eggSpine.GetComponent<MeshRenderer>().bounds.size.y;
				this.mindBubble.transform.localPosition = new Vector3(0f, y2, -3f);
			}
			bool flag15 = this.state == AnimalBabyState.CanGrow;
			if (flag15)
			{
				bool flag16 = this.eggJump != null && this.eggJump.IsComplete;
				if (flag16)
				{
					this.eggJump = this.eggAnimator.PlayAni(this.eggHatchAni, false);
				}
				string text = "";
				bool flag17 = this.tapToHatchCounter > 0 && this.tapToHatchCounter <= this.tapToHatchCount;
				if (flag17)
				{
					text = "crack" + this.tapToHatchCounter;
					this.currentSpineObj.Skeleton.SetAttachment("crack", text);
				}
				bool flag18 = this.tapToHatchCounter >= this.tapToHatchCount;
				if (flag18)
				{
					SoundController.instance.PlaySound(Sounds.EggHatch, 1f, false, 0f, 0f);
					this.animalData.lifeType = AnimalLifeTypes.Newborn;
					this.Init(this.animalData);
					bool flag19 = this.mindBubble.IsShowing() && this.mindBubble.bubleType == MindBubbleType.GrowUp;
					if (flag19)
					{
						this.mindBubble.Hide();
					}
				}
			}
		}
	}
}
