/*
 * Runs the endless vertical jumping minigame. Awake sizes a ring of platform presets, and Start
 * fills it, reads saved coins and minigame level, and places the level's gift goal on the progress
 * bar. Update drives the start tap, the score, the fades, platform recycling, checkpoint markers
 * and a camera that only rises. FixedUpdate shifts the whole world down by repositionDistance
 * whenever the camera climbs past it and counts the shifts in chunkIndex. Every total-height
 * calculation therefore adds chunkIndex × repositionDistance to local y. Objects that must move
 * with these shifts are listed in transformsToReposition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JumperController : MonoBehaviour
{
    public static JumperController instance;
    public float jumperForce = 20;
    public float jumperLimitVel = 1;
    public float jumperCamOffset = 4;
    public float jumperGravity = 5;
    public float jumperImpulse = 20;
    float jumperVel;
    public float jumperY;
    public double realJumperY;
    public GameObject prefabGameOverPopup;
    public GameObject uiProgress;
    public RectTransform rectProgress;
    public RectTransform rectAnimal;
    public RectTransform rectGiftBox;
    public AnimalJumper animal;
    public Camera gameCamera;
    public GameObject prefabGiftBox;
    public GameObject prefabFXCoins;
    public GameObject prefabFXGiftBox;
    public GameObject[] prefabPlatformPresets;
    public GameObject prefabFlyingBall;
    public GameObject prefabCheckpoint;
    public Transform[] checkpoints;
    Vector3 vel;
    public Transform canvasTransform;
    public GameObject prefabPopupComplete;
    public float smoothTime;
    public GameObject[] platformPresets;
    public int[] presetStartChunks;
    public int[] presetEndChunks;
    public float metric = 10;
    public float platformDistance = 10;
    public float jumperSmoothTime = 0.25f;
    public Slider sliderProgress;
    public Slider sliderCoins;
    float orthoSizeVel;
    public float firstOffset = 1;
    public float skyGradientMultiplier = 0.0001f;
    public float skyHeightMultiplier = 2;
    int presetIndex;
    public Transform transformSky;
    public Material matSky;
    public Gradient skyGradient;
    public GameObject textStartGame;
    public int presetCount = 10;
    public Image imgFade;
    float fade = 1;
    public Text textScore;
    public bool goBack;
    public bool retry;
    public GameObject backButton;
    public CoinsBar coinsBar;
    public float repositionDistance;
    public EventSystem uiEventSystem;
    public GraphicRaycaster uiRaycaster;
    public GameObject btnLeft;
    public GameObject btnRight;
    public bool started;
    public int chunkIndex;
    public bool checkpointReached;
    public int jumperLevel;
    public float checkpointDistance = 250;
    public float[] levelDistances;
    public int[] levelRewards;
    public int coinsCollected;
    public System.Collections.Generic.List<Transform> transformsToReposition;
    public bool giftCollected;
    void Awake()
    {
        instance = this;
        platformPresets = new GameObject[presetCount];
        imgFade.color = new Color(0, 0, 0, fade);
    }

    /// <summary>
    /// Coins fly to the bar from the animal's current position.
    /// </summary>
    public void AddCoin()
    {
        coinsBar.AddCoins(1, animal.transform.position);
    }

    public void Back()
    {
        goBack = true;
    }

    /// <summary>
    /// Raises the black overlay by one alpha unit per second and reports true once it is fully
    /// opaque; Update loads the scene at that point.
    /// </summary>
    bool FadeOut()
    {
        fade += Time.deltaTime;
        imgFade.color = new Color(0, 0, 0, fade);
        if (fade >= 1)
        {
            return true;
        }
        return false;
    }

    void Start()
    {
        // Preset chunk windows are read before any platform is created, because
        // CreatePlatformPreset filters on them.
        int l = prefabPlatformPresets.Length;
        presetStartChunks = new int[l];
        presetEndChunks = new int[l];
        for (int i = 0; i < l; i++)
        {
            JumperPreset jumperPreset = prefabPlatformPresets[i].GetComponent<JumperPreset>();
            presetStartChunks[i] = jumperPreset.startChunk;
            presetEndChunks[i] = jumperPreset.endChunk;
        }
        // Example: with firstOffset 1, platformDistance 10 and presetCount 10, presets start at
        // heights 1, 11, … 91.
        for (int i = 0; i < presetCount; i++)
        {
            CreatePlatformPreset(firstOffset + platformDistance * i);
        }
        checkpoints = new Transform[2];
        // The two markers sit at the left screen edge at heights 50 and 100. Their labels are
        // those heights times the default metric of 10.
        checkpoints[0] = Instantiate(prefabCheckpoint, new Vector3(-gameCamera.orthographicSize * gameCamera.aspect, 50, 5), Quaternion.identity).transform;
        checkpoints[1] = Instantiate(prefabCheckpoint, new Vector3(-gameCamera.orthographicSize * gameCamera.aspect, 100, 5), Quaternion.identity).transform;
        checkpoints[0].GetChild(0).GetComponent<TextMesh>().text = "500m";
        checkpoints[1].GetChild(0).GetComponent<TextMesh>().text = "1000m";
        coinsBar.value = CalneNor.SavedData.GetInt("Coins");
        coinsBar.text.text = coinsBar.value.ToString();
        jumperLevel = CalneNor.SavedData.GetInt("MinigameLevel");
        // checkpointDistance is converted from metres to world units. Example: a level distance of
        // 500 with metric 10 gives 50 units. The gift icon is placed at that share of the bar: if
        // the last level distance is 1000, 50 / 100 puts it halfway up. Once every level is done,
        // the bar and gift are hidden.
        if (jumperLevel < World.toyCount)
        {
            checkpointDistance = levelDistances[jumperLevel] / metric;
            rectGiftBox.anchoredPosition = new Vector2(0, checkpointDistance / (levelDistances[levelDistances.Length - 1] / metric) * rectProgress.sizeDelta.y);
        }
        else
        {
            uiProgress.SetActive(false);
            rectGiftBox.gameObject.SetActive(false);
            checkpointDistance = 0;
        }
    }

    /// <summary>
    /// Picks presets at random until one allows the current chunkIndex, between startChunk and
    /// endChunk, where a negative endChunk means there is no upper limit. At least one preset must
    /// allow the current chunk, or the loop never ends. The new preset takes the slot at
    /// presetIndex, the oldest in the ring, and presetIndex then moves on.
    /// </summary>
    private void CreatePlatformPreset(float pos)
    {
        int max = prefabPlatformPresets.Length;
        int index = Random.Range(0, max);

        while (chunkIndex < presetStartChunks[index] || (presetEndChunks[index] >= 0 && chunkIndex > presetEndChunks[index]))
        {
            index = Random.Range(0, max);
        }

        GameObject go = Instantiate(prefabPlatformPresets[index], Vector3.up * pos, Quaternion.identity);
        // The first child of every spawned preset is removed.
        Destroy(go.transform.GetChild(0).gameObject);
        platformPresets[presetIndex] = go;
        presetIndex++;
        presetIndex %= presetCount;
    }

    void LateUpdate()
    {
        float h = 2 * gameCamera.orthographicSize;
        float w = h * gameCamera.aspect;
        transformSky.localScale = new Vector3(w, h, 1);
        // The sky colours follow total camera height. The two ends are sampled half a view height,
        // times skyHeightMultiplier, either side of the camera, and the result is scaled by
        // skyGradientMultiplier.
        matSky.SetColor("_TopColor", skyGradient.Evaluate((gameCamera.transform.position.y + chunkIndex * repositionDistance + h / 2 * skyHeightMultiplier) * skyGradientMultiplier));
        matSky.SetColor("_BottomColor", skyGradient.Evaluate((gameCamera.transform.position.y + chunkIndex * repositionDistance - h / 2 * skyHeightMultiplier) * skyGradientMultiplier));
    }

    void FixedUpdate()
    {
        // Shifting the world keeps coordinates small during an endless climb. jumperY moves down
        // with the world while realJumperY collects the shifted distance, and chunkIndex records
        // how many shifts have been made.
        if (gameCamera.transform.position.y >= repositionDistance)
        {
            jumperY -= repositionDistance;
            realJumperY += repositionDistance;
            gameCamera.transform.position += Vector3.down * repositionDistance;
            animal.transform.position += Vector3.down * repositionDistance;
            animal.bodyTransform.position += Vector3.down * repositionDistance;
            for (int i = 0; i < presetCount; i++)
            {
                platformPresets[i].transform.position += Vector3.down * repositionDistance;
            }
            int l = transformsToReposition.Count;
            for (int i = 0; i < l; i++)
            {
                transformsToReposition[i].position += Vector3.down * repositionDistance;
            }
            checkpoints[0].position += Vector3.down * repositionDistance;
            checkpoints[1].position += Vector3.down * repositionDistance;

            chunkIndex++;
        }
    }

    public void GameOver()
    {
        Instantiate(prefabGameOverPopup, canvasTransform);
        Destroy(backButton);
    }

    void Update()
    {
        // The animal icon's height on the bar is total height divided by the last level distance
        // in world units, capped at the top of the bar. Example: 25 units out of 100 puts it a
        // quarter of the way up.
        rectAnimal.anchoredPosition = new Vector2(0, Mathf.Min(rectProgress.sizeDelta.y, (animal.transform.position.y + chunkIndex * repositionDistance) / (levelDistances[levelDistances.Length - 1] / metric) * rectProgress.sizeDelta.y));

        if (!checkpointReached && checkpointDistance > 0)
        {
            // Fires once per run. The gift spawns at local height repositionDistance, at a random
            // x between −10 and 10.
            if (animal.transform.position.y + (chunkIndex + 1) * repositionDistance >= checkpointDistance)
            {
                checkpointReached = true;
                Instantiate(prefabGiftBox, new Vector2(Random.Range(-10f, 10f), repositionDistance), Quaternion.identity);
            }

        }

        for (int i = 0; i < 2; i++)
        {
            // Markers leapfrog: a marker that drops below y 0 moves up two shift distances and is
            // relabelled in metres. Example: chunkIndex 1, repositionDistance 50, metric 10 gives
            // the label "1000m".
            if (checkpoints[i].position.y < 0)
            {
                checkpoints[i].position += Vector3.up * repositionDistance * 2;
                checkpoints[i].GetChild(0).GetComponent<TextMesh>().text = (Mathf.RoundToInt((chunkIndex + 1) * repositionDistance * metric)) + "m";
            }
        }
        // While leaving, input, score and camera updates are skipped; the fade runs until the
        // scene loads.
        if (goBack || retry)
        {
            if (FadeOut())
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(retry ? UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex : 1);

            }
            return;
        }
        if (!started)
        {
            // The animal waits kinematic until the first tap, then gets its opening jump.
            if (Input.GetMouseButtonDown(0))
            {
                started = true;
                animal.rb.isKinematic = false;
                animal.Jump(jumperImpulse);

                textStartGame.SetActive(false);
            }
        }
        textScore.text = (jumperY + chunkIndex * repositionDistance).ToString("0");

        // The screen starts black and clears at two alpha units per second.
        if (fade > 0)
        {
            fade -= Time.deltaTime * 2;
        }
        imgFade.color = new Color(0, 0, 0, fade);

        //Destroy first
        if (platformPresets[presetIndex].transform.position.y + (presetCount - 5) * platformDistance <= gameCamera.transform.position.y)
        {
            // Destroy is deferred to the end of the frame, so the old preset's height can still be
            // read on the next line. Example: with presetCount 10 and platformDistance 10, the
            // oldest preset is recycled once it is 50 units below the camera, and it is rebuilt
            // 100 units higher, just above the newest.
            Destroy(platformPresets[presetIndex]);
            CreatePlatformPreset(platformPresets[presetIndex].transform.position.y + platformDistance * presetCount);
        }
        float y = animal.transform.position.y + jumperCamOffset;
        // jumperY only rises between shifts, so falling never pulls the camera down and the score
        // never drops.
        if (y > jumperY)
        {
            jumperY = y;
        }
        Vector3 camPos = animal.transform.position;
        camPos.x = 0;
        camPos.z = -6;
        camPos.y = jumperY;
        // The camera stays centred at x 0 with z −6 and eases toward the target height over
        // smoothTime.
        gameCamera.transform.position = Vector3.SmoothDamp(gameCamera.transform.position, camPos, ref vel, smoothTime);
    }

}
