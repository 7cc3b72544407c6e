/*
 * Runs a memory minigame: up to four animals jump in a random order, then the player taps their
 * buttons to repeat it. Update drives a state machine that goes from PlayingSequence to
 * WaitingForInput. After the input it starts the next round, moves to NewAnimal when the level
 * adds an animal, or ends in GameOver on a wrong answer or a won gift. Every frame also runs idle
 * animations, a jump simulation for each animal and a screen fade. The game-over popup sets retry
 * or goBack, and Update then fades out and loads a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalneNor;
using Spine.Unity;

public class SequenceController : MonoBehaviour
{
	public float jumpVelocity = 5f;
	/// <summary>
	/// With the default jumpVelocity of 5, a jump peaks after about 0.25 s at about 0.64 units and
	/// lands after about 0.51 s.
	/// </summary>
	float gravity = -19.6200008f;
	public static SequenceController instance;
	public Camera gameCamera;
	public Transform transformSky;
	public SequenceLevel[] levels;
	public int levelIndex;
	public int[] sequence;
	public int[] lastSequence;
	public Image imgProgress;
	public SequenceState state;
	public CoinsBar coinsBar;
	public Transform[] animals;
	public SkeletonAnimation[] animalsSpine;
	int sequenceIndex;
	int[] inputSequence;
	int inputs;
	float animalReorderTime;
	float newAnimalVelocity;
	
	float[] animalY = new float[4];
	float[] velocity = new float[4];
	float newAnimalY = 8.5f;
	/// <summary>
	/// Rejects tapping the same button twice in a row; generated sequences never repeat a
	/// neighbour, so this cannot block a correct answer.
	/// </summary>
	int lastInput = -1;
	public int pressedIndex = -1;

	float fade = 1f;
	float[] randomAnimTimers = new float[4];

	void Awake()
	{
		instance = this;
		imgFade.color = new Color(0, 0, 0, fade);
	}

	void Start()
	{
		// Returning players skip early levels: a saved level of 17 or more starts at index 5, 9 or
		// more at index 2, and otherwise the inspector value stands.
		if (SavedData.GetInt("SequenceLevel", 0) >= 17)
			levelIndex = 5;
		else if (SavedData.GetInt("SequenceLevel", 0) >= 9)
			levelIndex = 2;
		
		score = levelIndex;

		for (int i = 0;i < 4;i++)
		{
			randomAnimTimers[i] = Random.Range(5f, 10f);
		}

		giftLevel = SavedData.GetInt("MinigameLevel", 0);

		// Once the last threshold in giftLevels is reached, the progress bar is hidden and Update
		// stops moving it.
		if (giftLevel >= giftLevels.Length - 1)
		{
			rectProgress.gameObject.SetActive(false);
		}

		coinsBar.value = SavedData.GetInt("Coins", 0);
		coinsBar.text.text = coinsBar.value.ToString();
	}

	void AddGift()
	{
		// A gift is recorded only when a saved gift list exists; the entry takes the current
		// ToyGiftIndex, then ToyGiftIndex and MinigameLevel each go up by one.
		string giftListJson = SavedData.GetJSON("GiftList", null);

		if (giftListJson != null)
		{
			GiftList list = JsonUtility.FromJson<GiftList>(giftListJson);

			GiftData data = new GiftData(0f, 0f, 1, 0, (byte)SavedData.GetInt("ToyGiftIndex", 0));

			list.list.Add(data);

			string newGiftListJson = JsonUtility.ToJson(list);
			SavedData.SetJSON("GiftList", newGiftListJson);

			SavedData.SetInt("ToyGiftIndex", SavedData.GetInt("ToyGiftIndex", 0) + 1);
			SavedData.SetInt("MinigameLevel", SavedData.GetInt("MinigameLevel", 0) + 1);

			giftCollected = true;
		}
	}

	public void StartGame()
	{
		started = true;
		tapToStart.SetActive(false);
		PlaySequence();
		textScore.text = score.ToString();
	}

	void Update()
	{
		for (int i = 0;i < 4;i++)
		{
			randomAnimTimers[i] -= Time.deltaTime;
			if (randomAnimTimers[i] <= 0f)
			{
				randomAnimTimers[i] = Random.Range(5f, 10f);
				// Random animations only replace Idle, so a jump or landing is not cut off, and
				// Idle is queued to resume afterwards.
				if (animalsSpine[i].AnimationName == "Idle")
				{
					animalsSpine[i].AnimationState.SetAnimation(0, animalAnimations[Random.Range(0, animalAnimations.Length)], false);
					animalsSpine[i].AnimationState.AddAnimation(0, "Idle", true, 0);
				}
			}
		}

		// Leaving takes priority: once goBack or retry is set, gameplay stops and the screen fades
		// out; retry reloads the active scene, otherwise build index 1 is loaded.
		if (goBack || retry)
		{
			if (FadeOut())
			{
				SceneManager.LoadScene((retry) ? SceneManager.GetActiveScene().buildIndex : 1);
			}
			return;
		}

		if (fade > 0)
		{
			fade -= Time.deltaTime * 2f;
		}

		imgFade.color = new Color(0, 0, 0, fade);

		if (!started)
		{
			if (Input.GetMouseButtonDown(0))
			{
				StartGame();
			}

			return;
		}

		for (int i = 0;i < 4;i++)
		{
			float lastY = animalY[i];
			// Euler step: height is clamped at 0, and the frame where it drops from above 0 to 0
			// switches the animal back to Idle.
			velocity[i] += gravity * Time.deltaTime;
			animalY[i] += velocity[i] * Time.deltaTime;
			if (animalY[i] <= 0)
				animalY[i] = 0;

			if (lastY > 0 && animalY[i] <= 0)
			{
				animalsSpine[i].AnimationState.SetAnimation(0, "Idle", true);
			}

			Vector3 pos = animals[i].position;
			pos.y = animalY[i];
			animals[i].position = pos;
		}

		if (giftLevel < giftLevels.Length - 1)
		{
			// The marker and the fill both move towards levelIndex / giftLevels[giftLevel]; level
			// 3 with threshold 6 gives half the bar. The marker moves at 100 units per second,
			// capped at the bar height, and the fill at 0.1 per second.
			rectAnimal.anchoredPosition = new Vector2(0f, Mathf.MoveTowards(rectAnimal.anchoredPosition.y, Mathf.Min(rectProgress.sizeDelta.y, ((float)levelIndex / giftLevels[giftLevel]) * rectProgress.sizeDelta.y), Time.deltaTime * 100f));
			imgProgress.fillAmount = Mathf.MoveTowards(imgProgress.fillAmount, (float)levelIndex / giftLevels[giftLevel], Time.deltaTime * 0.1f);
		}

		if (state == SequenceState.PlayingSequence)
		{
			if (playDelay > 0)
			{
				playDelay -= Time.deltaTime;
				if (playDelay <= 0)
				{
					velocity[sequence[sequenceIndex]] = jumpVelocity;
					animalsSpine[sequence[sequenceIndex]].AnimationState.SetAnimation(0, "InTheAir", false);
				}
				return;
			}

			int animalIndex = sequence[sequenceIndex];

			// This check runs after this frame's physics step, so an animal that has just jumped
			// is already above 0, and the next one waits until it lands.
			if (animalY[animalIndex] <= 0)
			{
				if (sequenceIndex < sequence.Length - 1)
				{
					sequenceIndex++;
					velocity[sequence[sequenceIndex]] = jumpVelocity;
					animalsSpine[sequence[sequenceIndex]].AnimationState.SetAnimation(0, "InTheAir", false);
				}
				else
				{
					state = SequenceState.WaitingForInput;
					inputSequence = new int[sequence.Length];
					inputs = 0;
				}
			}
		}
		else if (state == SequenceState.WaitingForInput)
		{
			if (inputs == inputSequence.Length)
			{
				bool okay = true;

				for (int i = 0, count = inputSequence.Length; i < count; i++)
				{
					if (inputSequence[i] != sequence[i])
					{
						okay = false;
						break;
					}
				}

				if (!okay)
				{
					GameOver();
					return;
				}

				// The coins for a correct round come from the current level, before levelIndex
				// advances.
				AddCoin();
				score++;

				textScore.text = score.ToString();
				coinsCollected += levels[levelIndex].coins;

				if (levelIndex < levels.Length - 1)
				{
					levelIndex++;

					SavedData.SetInt("SequenceLevel", levelIndex);

					// Reaching the next gift threshold ends the run with a gift instead of going
					// on.
					if (giftLevel < giftLevels.Length - 1 && levelIndex >= giftLevels[giftLevel])
					{
						giftCollected = true;
						AddGift();
						GameOver();
						return;
					}

					// When the new level has more animals, the NewAnimal state runs first and
					// starts the next sequence itself.
					if (levels[levelIndex - 1].animalCount < levels[levelIndex].animalCount)
					{
						AddAnimal();
						return;
					}
				}

				PlaySequence();
				return;
			}
			
			if (inputs < sequence.Length)
			{
				if (Input.GetMouseButtonDown(0))
				{
					Vector3 mousePos = gameCamera.ScreenToWorldPoint(Input.mousePosition);
					Collider2D col = Physics2D.OverlapPoint(mousePos);

					if (col != null)
					{
						SequenceButton sb = col.GetComponent<SequenceButton>();

						if (sb != null && lastInput != sb.index)
						{
							lastInput = sb.index;
							pressedIndex = sb.index;
							velocity[lastInput] = jumpVelocity;
							animalY[lastInput] += velocity[lastInput] * Time.deltaTime;
							animalsSpine[lastInput].AnimationState.SetAnimation(0, "InTheAir", false);
							inputSequence[inputs] = sb.index;
							inputs++;
						}
					}
				}
			}
		}
		else if (state == SequenceState.NewAnimal)
		{
			if (animalReorderTime < 1f)
			{
				animalReorderTime += Time.deltaTime;

				if (animalReorderTime >= 1f)
				{
					animalReorderTime = 1f;
					animalsSpine[1].AnimationState.SetAnimation(0, "Idle", true);
					animalsSpine[2].AnimationState.SetAnimation(0, "Idle", true);
					animalsSpine[2].AnimationState.TimeScale = 1f;
				}

				// Over one second, animal 1 slides from x 0 to −4/3 and animal 2 from 4 to 4/3,
				// while animal 3 drops from newAnimalY; play resumes only when both have finished.
				animals[1].position = Vector3.Lerp(new Vector3(0f, 0f, 0f), new Vector3(-1.33333337f, 0f, 0f), animalReorderTime);
				animals[2].position = Vector3.Lerp(new Vector3(4f, 0f, 0f), new Vector3(1.33333337f, 0f, 0f), animalReorderTime);
			}

			newAnimalVelocity += gravity * Time.deltaTime;
			newAnimalY += newAnimalVelocity * Time.deltaTime;
			Vector3 pos = animals[3].position;
			pos.y = newAnimalY;
			animals[3].position = pos;

			if (newAnimalY <= 0f)
			{
				newAnimalY = 0f;
				animalsSpine[3].AnimationState.SetAnimation(0, "Idle", true);
			}

			if (newAnimalY <= 0f && animalReorderTime >= 1f)
			{
				PlaySequence();
			}
		}
	}

	public void AddCoin()
	{
		// The coins start at the animal at sequenceIndex, which is the last jumper of the round.
		coinsBar.AddCoins(levels[levelIndex].coins, animals[sequence[sequenceIndex]].transform.position);
	}

	void PlaySequence()
	{
		sequenceIndex = 0;
		lastInput = -1;
		GenerateSequence();
		state = SequenceState.PlayingSequence;
		playDelay = 1f;
	}

	public GameObject prefabCoin;
	public GameObject canvas;
	public GameObject newButton;
	bool started = false;
	public GameObject tapToStart;
	public RectTransform rectProgress;
	public RectTransform rectAnimal;
	public RectTransform rectGiftBox;

	void AddAnimal()
	{
		state = SequenceState.NewAnimal;
		animals[levels[levelIndex].animalCount - 1].gameObject.SetActive(true);
		newButton.SetActive(true);
		animalsSpine[1].AnimationState.SetAnimation(0, "WalkLeft", true);
		animalsSpine[2].AnimationState.SetAnimation(0, "WalkLeft", true);
		animalsSpine[2].AnimationState.TimeScale = 2f;
	}

	void GenerateSequence()
	{
		pressedIndex = -1;

		SequenceLevel level = levels[levelIndex];

		lastSequence = sequence;
		// Each jump is drawn from [0, animalCount) and drawn again while it equals the previous
		// jump. Where the last sequence had the same position, it must also differ from the old
		// value there. With 3 animals after [0,2,1] and 4 jumps, position 0 avoids 0, position 1
		// avoids 2 and position 0, and position 3 avoids only position 2.
		sequence = new int[level.jumpCount];

		for (int i = 0;i < level.jumpCount;i++)
		{
			sequence[i] = Random.Range(0, level.animalCount);

			if (i > lastSequence.Length - 1)
			{
				if (i > 0)
				{
					while (sequence[i - 1] == sequence[i])
					{
						sequence[i] = Random.Range(0, level.animalCount);
					}
				}
			}
			else
			{
				while (lastSequence[i] == sequence[i] || (i > 0 && sequence[i - 1] == sequence[i]))
				{
					sequence[i] = Random.Range(0, level.animalCount);
				}
			}
		}
	}

	public GameObject prefabGameOverPopup;
	public GameObject backButton;
	public bool goBack = false;
	public bool retry = false;
	public int coinsCollected = 0;
	public int score = 0;
	public Text textScore;

	public Image imgFade;
	public string[] animalAnimations;

	public int[] giftLevels;
	public int giftLevel;
	
	float playDelay = 0f;

	public void Back()
	{
		goBack = true;
	}

	public bool giftCollected = false;

	public void GameOver()
	{
		// No Update branch handles GameOver, so play stops while the idle animations, the physics
		// and the fade keep running.
		Instantiate(prefabGameOverPopup, canvas.transform);
		Destroy(backButton);
		state = SequenceState.GameOver;
	}

	bool FadeOut()
	{
		fade += Time.deltaTime;
		imgFade.color = new Color(0, 0, 0, fade);
		if (fade >= 1f)
		{
			return true;
		}
		return false;
	}

	void LateUpdate()
	{
		// Stretches the sky to the camera's visible world area: an orthographic size of 5 at 16:9
		// gives 10 by about 17.8 units.
		float screenHeight = 2 * gameCamera.orthographicSize;
		float screenWidth = screenHeight * gameCamera.aspect;
		transformSky.localScale = new Vector3(screenWidth, screenHeight, 1f);
	}
}
