/*
 * Runs a vertical jumping minigame on a ring buffer of gridHeight rows by gridWidth columns of
 * platforms. GenerateRow refills the oldest row on each jump, and a guaranteed path column, pathX,
 * drifts one column left or right per row. Update dispatches on jumperState: GAMEPLAY reads
 * touches, moves the animal along a parabola and resolves each landing; FAILED drops the animal
 * and opens the win, lose or continue popup after a delay; WATCH_AD_TO_CONTINUE waits for the ad,
 * then calls PartialRestart; EXIT fades out, may show an ad and loads a scene. RepositionUpdate
 * shifts the world down whenever the camera climbs repositionDistance, counting shifts in
 * chunkIndex.
 */
using System.Collections.Generic;
using CalneNor;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Spine;
using Spine.Unity;

public class JumperControllerV2 : MonoBehaviour
{
    public PopupController watchAdPopUp;
    public PopupController winPopUp;
    public PopupController losePopUp;
    public float jumperCamOffset = 4f;
    /// <summary>
    /// Set in Awake; JumperEffectV2 uses it to register effect transforms for repositioning.
    /// </summary>
    public static JumperControllerV2 instance;
    /// <summary>
    /// Camera target height in the current chunk; it only rises during play, and RepositionUpdate
    /// subtracts repositionDistance from it.
    /// </summary>
    public float jumperY;
    public GameObject btnLeft;
    public GameObject btnRight;
    public EventSystem uiEventSystem;
    public GraphicRaycaster uiRaycaster;
    public GameObject prefabGameOverPopup;
    public GameObject uiProgress;
    public RectTransform rectProgress;
    public RectTransform rectAnimal;
    public RectTransform rectGiftBox;
    public Transform animal;
    public Camera gameCamera;
    public GameObject canvas;
    public GameObject prefabGiftBox;
    public GameObject prefabCoin;
    public GameObject prefabFXCoin;
    public GameObject prefabFXCoins;
    public GameObject prefabFXGiftBox;
    public GameObject prefabFlyingBall;
    public GameObject prefabCheckpoint;
    public GameObject[] prefabsPlatform;
    public float metric = 10f;
    public Transform[] checkpoints;
    /// <summary>
    /// SmoothDamp velocity carried between frames for the camera follow.
    /// </summary>
    private Vector3 vel;
    public Transform canvasTransform;
    public GameObject prefabPopupComplete;
    public float platformDistance = 10f;
    public float smoothTime;
    public float jumperSmoothTime = 0.25f;
    public float firstOffset = 1f;
    public Slider sliderProgress;
    public Slider sliderCoins;
    private float orthoSizeVel;
    private int presetIndex;
    public Transform transformSky;
    public Material matSky;
    public Gradient skyGradient;
    public float skyGradientMultiplier = 0.0001f;
    public float skyHeightMultiplier = 2f;
    public GameObject textStartGame;
    public Image imgFade;
    /// <summary>
    /// Alpha of the black overlay: it starts opaque, drops by 2 per second during GAMEPLAY and
    /// rises again in FadeOut on exit.
    /// </summary>
    float fade = 1f;
    public Text textScore;
    public float realJumperY;
    /// <summary>
    /// Tells a fall (lose or continue offer) apart from a gift landing (win) when ShowGameOverUI
    /// runs.
    /// </summary>
    bool fell = false;
    /// <summary>
    /// goBack also blocks touch input; both flags lead to EXIT, where retry picks scene 2 instead
    /// of scene 1.
    /// </summary>
    public bool goBack = false;
    public bool retry = false;
    public GameObject backButton;


    public CoinsBar coinsBar;
    public float repositionDistance;
    public AudioClip clipCoin;
    public AudioClip clipGift;
    public AudioClip[] clipJump;
    public bool started = false;
    /// <summary>
    /// Vertical speed that keeps the animal dropping after a failed landing.
    /// </summary>
    float fallVelocity;
    public bool checkpointReached = false;
    public int jumperLevel;
    
    /// <summary>
    /// Row counts per level at which the gift row appears; the last entry is the full length of the
    /// progress bar.
    /// </summary>
    public int[] levelDistances;
    public int coinsCollected;
    
    /// <summary>
    /// Extra transforms, such as effects registered by JumperEffectV2, shifted together with the
    /// world in RepositionUpdate.
    /// </summary>
    public List<Transform> transformsToReposition;
    /// <summary>
    /// Number of downward shifts so far; chunkIndex × repositionDistance restores the total height
    /// for the sky colour and the marker labels.
    /// </summary>
    public int chunkIndex = 0;
    public bool giftCollected = false;
    public JumperPlatformV2 currentPlatform;

    
    //v2
    public int animalY = 0;
    /// <summary>
    /// Column of the animal; it starts at 3, the centre column that GridX maps to x 0. animalY is
    /// its row and, like gridIndex, is lowered by gridHeight on each reposition.
    /// </summary>
    public int animalX = 3;
    /// <summary>
    /// Ring buffer: world row r is stored at slot r mod gridHeight, with negative rows wrapped by
    /// adding gridHeight. Each slot holds gridWidth columns, null where there is no platform.
    /// </summary>
    public Transform[][] gridPlatforms;
    public int gridWidth = 7;
    public int gridHeight = 5;
    public float platformWidth = 3f;
    public float platformSpacing = 6f;
    /// <summary>
    /// World row that the next GenerateRow fills, in current chunk coordinates; it is lowered by
    /// gridHeight on each reposition.
    /// </summary>
    public int gridIndex = 0;
    /// <summary>
    /// Rows generated since Start, never lowered; the shown score is this value minus 7.
    /// </summary>
    public int gridTotalIndex = 0;
    public float jumpSpeed = 2f;
    /// <summary>
    /// Progress through the current jump from 0 to 1, advanced by jumpSpeed per second.
    /// </summary>
    private float jumpTime = 0f;
    public bool jumping = false;
    public float jumpHeight;
    private Vector3 jumpStart;
    private Vector3 jumpEnd;
    public bool falling;
    float gravity = -8f;
    /// <summary>
    /// gridTotalIndex of the gift row. It stays 0 when the level has no gift, which disables both
    /// the gift row and the stop after it.
    /// </summary>
    int checkpointIndex;
    /// <summary>
    /// Column of the guaranteed platform in the next row; that platform is marked isCorrectPath.
    /// </summary>
    public int pathX = 3;
    /// <summary>
    /// Loaded from SavedData; it caps which platform prefab indices GenerateRow may use.
    /// </summary>
    int introducedPlatforms = 0;
    public SkeletonAnimation skelAnim;
    /// <summary>
    /// +1 for right, -1 for left, 0 for none: a press stored during the second half of a jump and
    /// replayed once the animal lands.
    /// </summary>
    int queuedInput = 0;
    float gameOverTimer = 0f;
    /// <summary>
    /// Seconds spent in FAILED before the game over UI appears.
    /// </summary>
    float gameOverTime = 1f;
    /// <summary>
    /// Keeps ShowGameOverUI from running again on later FAILED frames.
    /// </summary>
    bool isGameOverComplete;
    /// <summary>
    /// True while the forced ad shown on EXIT is still pending.
    /// </summary>
    bool showingAd;
    
    public JumperState jumperState = JumperState.GAMEPLAY;
    #region Lifecycle
    void Awake()
    {
        showingAd = false;
        instance = this;
        // The overlay begins fully black and fades out during GAMEPLAY.
        imgFade.color = new Color(0f, 0f, 0f, fade);
    }

    public void AddCoin()
    {
        coinsBar.AddCoins(1, animal.position);

    }

    /// <summary>
    /// Only the first Restart or Back counts; once the state is EXIT, later calls are ignored.
    /// </summary>
    public void Restart()
    {
        if (jumperState != JumperState.EXIT) {
            retry = true;
            jumperState = JumperState.EXIT;
        }
    }

    public void Back()
    {
        if (jumperState != JumperState.EXIT) {
            goBack = true;
            SoundController.instance.PlaySound(Sounds.ButtonClick);
            jumperState = JumperState.EXIT;
        }
    }

    /// <summary>
    /// Raises the overlay alpha by deltaTime each frame and returns true once it is opaque, about
    /// one second after starting from transparent.
    /// </summary>
    bool FadeOut()
    {
        fade += Time.deltaTime;
        imgFade.color = new Color(0f, 0f, 0f, fade);
        if(fade >= 1) {
            return true;
        }
        return false;
    }
    #endregion

    #region World Gen
    /// <summary>
    /// Centres column 3 at x 0; for example, platformWidth 3 maps column 0 to -9 and column 6 to 9.
    /// </summary>
    float GridX(int x)
    {
        return (x - 3) * platformWidth;
    }

    /// <summary>
    /// Fills the ring slot for gridIndex, placing platforms only where a jump from the previous row
    /// can land, then moves pathX and advances both row counters.
    /// </summary>
    void GenerateRow()
    {
        int rowIndex = gridIndex;
        // Wrapping a negative index keeps the same slot the row had before a reposition lowered
        // gridIndex by gridHeight.
        if (rowIndex < 0)
        {
            rowIndex += gridHeight;
        }
        int row = rowIndex % gridHeight;
        int previousRow = row - 1;
        if (previousRow < 0)
        {
            previousRow += gridHeight;
        }
        // For the first 50 rows, columns 0 and gridWidth-1 stay empty, and pathX bounces off the
        // inner columns instead.
        int margin = gridTotalIndex < 50 ? 1 : 0;
        for (int x = margin; x < gridWidth-margin; x++)
        {
            // Once the buffer has wrapped, the slot still holds the row gridHeight below, so its
            // platform is destroyed before the slot is reused.
            if (gridTotalIndex >= gridHeight && gridPlatforms[row][x] != null)
            {
                Destroy(gridPlatforms[row][x].gameObject);
            }
            gridPlatforms[row][x] = null;
            // Rows after the gift row get no new platforms.
            if (checkpointIndex > 0 && gridTotalIndex > checkpointIndex) break;
            // A slot gets a platform only if a diagonal neighbour in the previous row has one,
            // because every jump moves one column. On the first row, columns 2 and 4 are seeded
            // because the animal starts on column 3.
            if (x < gridWidth-1 && gridPlatforms[previousRow][x+1] != null || (x > 0 && gridPlatforms[previousRow][x-1] != null) || ((x == 2 || x == 4) && gridTotalIndex == 1))
            {
                //platform
                bool cpIsReached = checkpointIndex > 0 && gridTotalIndex == checkpointIndex;
                int prefabIndex = 0;
                // Off-path columns use prefabs 1 and up. The path uses prefab 0 three times in
                // four, otherwise an index from 0 to Length-2. The gift row always uses 0.
                if(!cpIsReached) prefabIndex = x != pathX ? Random.Range(1, prefabsPlatform.Length) : (Random.Range(0, 4) == 0 ? Random.Range(0, prefabsPlatform.Length-1) : 0);
                // Capped by introducedPlatforms, so platform types not yet unlocked fall back to a
                // lower index.
                prefabIndex = Mathf.Min(introducedPlatforms, prefabIndex);
                // In the gift row, only the path column gets a platform.
                if (!cpIsReached || x == pathX)
                {
                    // The path slot is always filled; other reachable slots are skipped one time
                    // in four.
                    if (x == pathX || Random.Range(0, 4) != 0)
                    {
                        gridPlatforms[row][x] = Instantiate(prefabsPlatform[prefabIndex], new Vector3(GridX(x), gridIndex * platformSpacing, 0f), Quaternion.identity).transform;

                        JumperPlatformV2 jp = gridPlatforms[row][x].GetComponent<JumperPlatformV2>();

                            if (x == pathX)
                        {
                            jp.isCorrectPath = true;
                        }
                        if(cpIsReached && x == pathX)
                        {
                            //gift
                            jp.gift = Instantiate(prefabGiftBox, new Vector3(GridX(x), gridIndex * platformSpacing + 0.5f, 0.01f), Quaternion.identity);
                        } else if(prefabIndex != 3)
                        {
                            // Coin chance falls with level: for example, level 2 of 5 gives 0.25 ×
                            // (1 − 0.4 × 0.7) = 0.18. Prefab 3 never carries a coin.
                            float chance = 0.25f;
                            chance *= 1 - jumperLevel/(float)levelDistances.Length * 0.7f;
                            if (Random.value < chance)
                            {
                                //coin
                                jp.coin = Instantiate(prefabCoin, new Vector3(GridX(x), gridIndex * platformSpacing + 0.5f, 0.01f), Quaternion.identity);
                            }
                        }
                    }
                }
            }
        }
        // Random walk inside margin to gridWidth-1-margin, bouncing inward at either edge. For
        // example, with margin 1 and gridWidth 7, pathX 1 becomes 2 and pathX 5 becomes 4.
        if (pathX > margin && pathX < gridWidth - 1-margin)
        {
            pathX += Random.Range(0, 2) == 0 ? 1 : -1;
        } else if(pathX == margin)
        {
            pathX += 1;
        } else
        {
            pathX -= 1;
        }
        gridIndex++;
        gridTotalIndex++;
        

        // Unlocks the next platform type after 20, 45 and 70 scored rows. The count is only saved
        // here and takes effect when Start reloads it.
        if (introducedPlatforms == 0) {
            if (gridTotalIndex - 7 == 20) {
                SavedData.SetInt("JumperPlatforms", introducedPlatforms + 1);
            }
        } else if(introducedPlatforms == 1)
        {
            if (gridTotalIndex - 7 == 45)
            {
                SavedData.SetInt("JumperPlatforms", introducedPlatforms + 1);
            }
        } else if(introducedPlatforms == 2)
        {
            if (gridTotalIndex - 7 == 70)
            {
                SavedData.SetInt("JumperPlatforms", introducedPlatforms + 1);
            }
        }
    }

    void Start()
    {
        jumperState = JumperState.GAMEPLAY;
        MusicController.instance.PlayJumperSoundtrack();
        // Two distance markers are placed at the left screen edge at y 50 and 100 and leapfrogged
        // upward in GAMEPLAY; their first labels equal y × 10, matching the default metric.
        checkpoints = new Transform[2];
        checkpoints[0] = Instantiate(prefabCheckpoint, new Vector3(-gameCamera.orthographicSize * gameCamera.aspect, 50f, 5f), Quaternion.identity).transform;
        checkpoints[1] = Instantiate(prefabCheckpoint, new Vector3(-gameCamera.orthographicSize * gameCamera.aspect, 100f, 5f), Quaternion.identity).transform;
        checkpoints[0].gameObject.SetActive(false);
        checkpoints[1].gameObject.SetActive(false);
        checkpoints[0].GetChild(0).GetComponent<TextMesh>().text = "500m";
        checkpoints[1].GetChild(0).GetComponent<TextMesh>().text = "1000m";
        coinsBar.value = SavedData.GetInt("Coins");
        coinsBar.text.text = coinsBar.value.ToString();
        jumperLevel = SavedData.GetInt("MinigameLevel");
        introducedPlatforms = SavedData.GetInt("JumperPlatforms");
        // Levels below World.toyCount - 2 have a gift row at levelDistances[level], and the gift
        // icon sits at that fraction of the progress bar. Otherwise the bar is hidden and
        // checkpointIndex stays 0.
        if (jumperLevel < World.toyCount - 2)
        {
            checkpointIndex = levelDistances[jumperLevel];
            rectGiftBox.anchoredPosition = new Vector2(0f, (checkpointIndex / (float)(levelDistances[levelDistances.Length - 1])) * rectProgress.sizeDelta.y);
        } else
        {
            uiProgress.SetActive(false);
            rectGiftBox.gameObject.SetActive(false);
        }

        //v2
        gridPlatforms = new Transform[gridHeight][];
        for (int y = 0; y < gridHeight; y++)
        {
            gridPlatforms[y] = new Transform[gridWidth];
        }
        // The animal stands on row 0, column 3; counting that row and nudging pathX to 2 or 4
        // matches the seeded first row.
        gridTotalIndex++;
        gridIndex++;
        pathX += Random.Range(0, 2) == 0 ? 1 : -1;
        // Generates gridHeight - 4 rows (one row when gridHeight is 5), so only the row above the
        // animal exists at first; each jump then adds one more.
        for (int y = 0; y < gridHeight-4; y++)
        {
            GenerateRow();
        }

        isGameOverComplete = false;
        gameOverTimer = 0f;
    }

    void LateUpdate()
    {
        // Scales the sky quad to the camera view. Its top and bottom colours come from skyGradient
        // at the total height (camera y plus chunkIndex × repositionDistance), each edge offset by
        // half the view times skyHeightMultiplier and then scaled by skyGradientMultiplier.
        float h = 2 * gameCamera.orthographicSize;
        float w = h * gameCamera.aspect;
        transformSky.localScale = new Vector3(w, h, 1f);
        matSky.SetColor("_TopColor", skyGradient.Evaluate(((gameCamera.transform.position.y + chunkIndex * repositionDistance + h/2f * skyHeightMultiplier) * skyGradientMultiplier)));
        matSky.SetColor("_BottomColor", skyGradient.Evaluate(((gameCamera.transform.position.y + chunkIndex * repositionDistance - h / 2f * skyHeightMultiplier) * skyGradientMultiplier)));
    }
    #endregion

    #region Reposition
    /// <summary>
    /// Shifts the camera, animal, jump endpoints, platforms, registered transforms and markers down
    /// by the same amount, so relative positions and any jump in progress are unchanged.
    /// </summary>
    void RepositionUpdate()
    {
        if (jumperY >= repositionDistance)
        {
            //reposition
            jumperY -= repositionDistance;
            gameCamera.transform.position += Vector3.down * repositionDistance;
            animal.transform.position += Vector3.down * repositionDistance;
            jumpStart += Vector3.down * repositionDistance;
            jumpEnd += Vector3.down * repositionDistance;
            for (int y = 0; y < gridHeight; y++)
            {
                for (int x = 0; x < gridWidth; x++)
                {
                    if (gridPlatforms[y][x] != null)
                    {
                        gridPlatforms[y][x].transform.position += Vector3.down * repositionDistance;
                    }
                }
            }
            // Row indices drop by gridHeight; they match the moved positions only when
            // repositionDistance equals gridHeight × platformSpacing.
            animalY -= gridHeight;
            gridIndex -= gridHeight;
            int i = 0, transformCount= transformsToReposition.Count;
            while (i < transformCount)
            {
                transformsToReposition[i].position += Vector3.down * repositionDistance;
                    i++;
            }
            checkpoints[0].transform.position += Vector3.down * repositionDistance;
            checkpoints[1].transform.position += Vector3.down * repositionDistance;
            chunkIndex++;
        }
    }
    #endregion

    /// <summary>
    /// Enters FAILED once; repeat calls do nothing. With _isFalling false (gift taken), fell stays
    /// false, so ShowGameOverUI shows the win popup.
    /// </summary>
    public void Failed(bool _isFalling = true)
    {
        if(jumperState != JumperState.FAILED) {
            backButton.SetActive(false);
            if(_isFalling) {
                fell = true;
                skelAnim.AnimationState.SetAnimation(0, "InTheAir", true);
                SoundController.instance.PlaySound(Sounds.JumperFallDown);
            }
            jumperState = JumperState.FAILED;
        }
    }

    public void DebugEndLevel() {
        TakeGift();
    }

    /// <summary>
    /// Reuses the FAILED state to end the run, so the win popup opens after gameOverTime.
    /// </summary>
    public void TakeGift()
    {
        AddGift();
        rectGiftBox.gameObject.SetActive(false);
        SoundController.instance.PlaySound(Sounds.BoxOpen);
        Instantiate(prefabFXGiftBox, animal.transform.position, Quaternion.identity);
        Failed(false);
    }

    /// <summary>
    /// Does nothing unless a GiftList JSON is saved. Otherwise it appends a gift built from
    /// ToyGiftIndex, then advances ToyGiftIndex and MinigameLevel so the next run uses the next
    /// levelDistances entry.
    /// </summary>
    void AddGift() {
        string savedListJSON = CalneNor.SavedData.GetJSON("GiftList");
        if (savedListJSON != null) {
            GiftList giftList = JsonUtility.FromJson<GiftList>(savedListJSON);
            GiftData rewardedGift = new GiftData(0, 0, 1, 0, (byte)SavedData.GetInt("ToyGiftIndex"));
            giftList.list.Add(rewardedGift);
            string giftListJSON = JsonUtility.ToJson(giftList);
            CalneNor.SavedData.SetJSON("GiftList", giftListJSON);
            SavedData.SetInt("ToyGiftIndex", SavedData.GetInt("ToyGiftIndex") + 1);
            SavedData.SetInt("MinigameLevel", SavedData.GetInt("MinigameLevel") + 1);
            giftCollected = true;
        }
    }

    #region Watch Ad PopUp
    /// <summary>
    /// Shown only when the unlock-all product flag is 0; the return value tells ShowGameOverUI
    /// whether to fall back to GameLost.
    /// </summary>
    public bool ShowWatchAddPopUp()
    {
        bool showed = false;
        if (SavedData.GetInt(Purchaser.PRODUCT_UNLOCK_ALL, 0) == 0) {
            watchAdPopUp.gameObject.SetActive(true);
            showed = true;
        }
        return showed;
    }

    /// <summary>
    /// Declining the continue offer ends the run as a loss.
    /// </summary>
    public void UserHideWatchAddPopUp()
    {
        HideWatchAddPopUp();
        GameLost();
    }

    public void HideWatchAddPopUp()
    {
        watchAdPopUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// The callback passed to CytarenSdk.PlayVideo switches to WATCH_AD_TO_CONTINUE, where Update
    /// calls PartialRestart once AdServices reports finished or idle.
    /// </summary>
    public void ShowAd()
    {
        var action = new System.Action(() => {
            PlayerPrefs.SetInt("onceJumpInterstitial", 1);
            CalneNor.AdServices.ShowAd("purchase_live");
            jumperState = JumperState.WATCH_AD_TO_CONTINUE;
        });
        CytarenSdk.PlayVideo(action);
    }

    /// <summary>
    /// Revives the animal after a fall by putting it back at the last jump target and searching its
    /// row for a usable path platform. If none is found, it moves up a row, generates one more row
    /// and searches again.
    /// </summary>
    public void PartialRestart()
    {
        HideWatchAddPopUp();
        animal.transform.position = jumpEnd;
        JumperPlatformV2 p = null;
        // index counts null slots too, so it equals the platform's column.
        int index = 0;
        int animalRow = animalY;
        if (animalRow < 0)
        {
            animalRow += gridHeight;
        }
        print("gridPlatforms.length " + gridPlatforms.Length + " ay " + animalRow + " animalY " + animalY);
        foreach (Transform t in gridPlatforms[animalRow])
        {
            if (t != null)
            {
                p = t.GetComponent<JumperPlatformV2>();
                if (!p.isFake && !p.isBroken && !p.isCollapsing && p.isActiveAndEnabled && p.isCorrectPath)
                {
                    ResetToPlatform(p, index);
                    return;
                }
                else
                {
                    p = null;
                }
            }
            index++;
        }
        if (p == null)
        {
            animalY++;
            GenerateRow();
            PartialRestart();
        }
        return;
    }

    /// <summary>
    /// Clears the failure state and starts a jump from the current position to the chosen slot, so
    /// the landing code in Update collects coins or gifts as usual.
    /// </summary>
    private void ResetToPlatform(JumperPlatformV2 _jp, int _jpIndex)
    {
        currentPlatform = _jp;
        jumpTime = 0;
        falling = false;
        fell = false;
        backButton.SetActive(true);
        isGameOverComplete = false;
        gameOverTimer = 0f;
        jumperState = JumperState.GAMEPLAY;
        animalX = _jpIndex;
        print("_jpIndex " + _jpIndex + " actual index " + pathX);
        jumping = true;
        jumpStart = animal.position;
        jumpEnd = new Vector3(GridX(animalX), animalY * platformSpacing, 0f);
        skelAnim.AnimationState.SetAnimation(0, "InTheAir", true);
        queuedInput = 0;
    }
    #endregion

    void Update()
    {
        
        RepositionUpdate();
        switch (jumperState) {
            case JumperState.GAMEPLAY: {
                    // Moves the progress marker, at up to 100 units per second, toward scored rows
                    // as a fraction of the last level distance, capped at the bar's height.
                    rectAnimal.anchoredPosition = (new Vector2(0f, Mathf.MoveTowards(rectAnimal.anchoredPosition.y, Mathf.Min(rectProgress.sizeDelta.y, ((gridTotalIndex - 7) / (float)(levelDistances[levelDistances.Length - 1])) * rectProgress.sizeDelta.y), Time.deltaTime * 100f)));
                    for (int i = 0; i < 2; i++)
                    {
                        // After a reposition drops a marker below 0, it jumps two chunks up. For
                        // example, repositionDistance 50, metric 10 and chunkIndex 1 give a label
                        // of (1+1) × 50 × 10 = 1000m.
                        if (checkpoints[i].position.y < 0f)
                        {
                            checkpoints[i].position += Vector3.up * repositionDistance * 2f;
                            checkpoints[i].GetChild(0).GetComponent<TextMesh>().text = Mathf.RoundToInt((chunkIndex + 1) * repositionDistance * metric) + "m";
                        }
                    }
                    // started only hides the prompt; input is read whether or not it is set.
                    if (!started)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            started = true;
                            textStartGame.SetActive(false);
                        }
                    }
                    if (jumping)
                    {
                        // For example, jumpSpeed 2 finishes a jump in half a second.
                        jumpTime += Time.deltaTime * jumpSpeed;
                        Vector3 crtPos = animal.position;
                        animal.position = World.Parabola(jumpStart, jumpEnd, jumpHeight, jumpTime);
                        // The first frame in which the animal moves down switches it to the squat
                        // animation.
                        if (!falling && animal.position.y - crtPos.y < 0f)
                        {
                            skelAnim.AnimationState.SetAnimation(0, "Squat", false);
                            falling = true;
                        }
                        if (jumpTime >= 1f)
                        {
                            jumping = false;
                            jumpTime = 0;
                            animal.position = jumpEnd;
                            int animalRow = animalY;
                            if (animalRow < 0)
                            {
                                animalRow += gridHeight;
                            }
                            // An empty slot fails the run. fallVelocity is taken from the last
                            // frame's vertical speed so the drop continues smoothly.
                            if (gridPlatforms[animalRow][animalX] == null)
                            {
                                Failed();
                                fallVelocity = (animal.position.y - crtPos.y) / Time.deltaTime;
                            }
                            else
                            {
                                JumperPlatformV2 jp = gridPlatforms[animalRow][animalX].GetComponent<JumperPlatformV2>();
                                // Landing on the gift ends the run as a win through TakeGift.
                                if (jp.gift != null)
                                {
                                    Destroy(jp.gift);
                                    TakeGift();
                                    SoundController.instance.PlaySound(Sounds.AnimalYaaYY);
                                    SoundController.instance.PlaySound(clipGift);
                                }
                                if (jp.coin != null)
                                {
                                    Destroy(jp.coin);
                                    AddCoin();
                                    coinsCollected++;
                                    SoundController.instance.PlaySound(Sounds.CoinPickUp);
                                }
                                // A fake platform vanishes under the animal and the run fails;
                                // return skips the rest of the frame.
                                if (jp.isFake)
                                {
                                    Destroy(jp.gameObject);
                                    Failed();
                                    return;
                                }


                                currentPlatform = jp;
                                jp.hasAnimal = true;
                                skelAnim.AnimationState.SetAnimation(0, "Idle", true);
                                falling = false;
                            }
                        }
                    }
                    else
                    {
                        // A press queued during the second half of the jump is replayed as soon as
                        // the jump ends.
                        if (queuedInput != 0)
                        {
                            if (queuedInput > 0)
                            {
                                GoRight();
                            }
                            else
                            {
                                GoLeft();
                            }
                            queuedInput = 0;
                        }
                    }
                    bool leftClicked = false, rightClicked = false;
                    if (!goBack)
                    {
                        // Each touch checks the UI first: a top hit tagged Right or Left acts as
                        // that button and enlarges it while held. Otherwise, the side of the touch
                        // relative to the animal's column picks the direction. Only the Began
                        // phase starts a jump.
                        int touchCount = Input.touches.Length;
                        for (int i = 0; i < touchCount; i++)
                        {
                            Vector3 touchPos = gameCamera.ScreenToWorldPoint(Input.touches[i].position);
                            PointerEventData pointerData = new PointerEventData(uiEventSystem);
                            pointerData.position = Input.touches[i].position;
                            List<RaycastResult> results = new List<RaycastResult>();
                            uiRaycaster.Raycast(pointerData, results);
                            if (results.Count > 0)
                            {
                                if (results[0].gameObject.CompareTag("Right"))
                                {
                                    rightClicked = true;
                                    if (Input.touches[i].phase == TouchPhase.Began)
                                    {
                                        GoRight();
                                    }
                                    continue;
                                }
                                else if (results[0].gameObject.CompareTag("Left"))
                                {
                                    leftClicked = true;
                                    if (Input.touches[i].phase == TouchPhase.Began)
                                    {
                                        GoLeft();
                                    }
                                    continue;
                                }
                            }
                            if (touchPos.x > GridX(animalX))
                            {
                                if (Input.touches[i].phase == TouchPhase.Began)
                                {
                                    GoRight();
                                }
                            }
                            else
                            {
                                if (Input.touches[i].phase == TouchPhase.Began)
                                {
                                    GoLeft();
                                }
                            }
                        }
                    }
                    btnLeft.transform.localScale = Vector3.one * (leftClicked ? 1.25f : 1f);
                    btnRight.transform.localScale = Vector3.one * (rightClicked ? 1.25f : 1f);
                    textScore.text = (gridTotalIndex - 7).ToString();
                    if (fade > 0)
                    {
                        fade -= Time.deltaTime * 2f;
                    }
                    imgFade.color = new Color(0f, 0f, 0f, fade);
                    // jumperY only rises, so the camera follows climbs but not falls; x and z stay
                    // fixed.
                    float targetCamY = animal.position.y + jumperCamOffset;
                    if (targetCamY > jumperY)
                    {
                        jumperY = targetCamY;
                    }
                    Vector3 targetCamPos = animal.transform.position;
                    targetCamPos.x = 0f;
                    targetCamPos.z = -6f;
                    targetCamPos.y = jumperY;
                    gameCamera.transform.position = Vector3.SmoothDamp(gameCamera.transform.position, targetCamPos, ref vel, smoothTime);
                    break;
                }
            case JumperState.FAILED: {
                    // A fallen animal accelerates downward under gravity until it passes y -25,
                    // then stops moving.
                    if (fell && animal.position.y > -25f)
                    {
                        fallVelocity += gravity * Time.deltaTime;
                        animal.position += Vector3.up * fallVelocity * Time.deltaTime;
                    }
                    gameOverTimer += Time.deltaTime;
                    // After gameOverTime seconds the end UI is opened, and only once.
                    if (gameOverTimer > gameOverTime)
                    {
                        if (isGameOverComplete == false)
                        {
                            fallVelocity = 0f;
                            ShowGameOverUI();
                        }
                    }
                    break;

                }
            case JumperState.WATCH_AD_TO_CONTINUE: {
                    // Polls until the rewarded ad completes before reviving.
                    if (AdServices.state == AdServices.AdStates.AdDisplayFinished || AdServices.state == AdServices.AdStates.Idle)
                    {
                        PartialRestart();
                    }
                    break;
                }
            case JumperState.EXIT: {
                    // EXIT fades to black, then requests a forced ad. If none is shown, the scene
                    // loads at once; otherwise it loads after the ad finishes. retry loads scene
                    // 2, Back loads scene 1.
                    if (showingAd) {
                        if (AdServices.state == AdServices.AdStates.AdDisplayFinished || AdServices.state == AdServices.AdStates.Idle)
                        {
                            showingAd = false;
                            SceneManager.LoadScene(!(retry) ? 1 : 2);
                            return;
                        }
                    }
                    if (FadeOut() && !showingAd) {
                        showingAd = AdServices.ShowAd("forced");
                        if(!showingAd) {
                            SceneManager.LoadScene(!(retry) ? 1 : 2);
                        }
                        
                    }
                    break;
                }
            default: break;
        }
        
    }
    #region GameOver
    /// <summary>
    /// Score is rows climbed minus 7; a new best is saved under JumperHighscoreV2 before it is
    /// reported.
    /// </summary>
    private RewardData CreateRewardData()
    {
        RewardData rewardData = new RewardData();
        int score = (gridTotalIndex - 7);
        int best = SavedData.GetInt("JumperHighscoreV2");
        int collectedCoins = coinsCollected;
        if(score > best) {
            SavedData.SetInt("JumperHighscoreV2", score);
            best = score;
        }
        
        rewardData.score = score;
        rewardData.highscore = best;
        rewardData.coinsCollected = collectedCoins;

        return rewardData;
    }

    /// <summary>
    /// A fall offers the continue ad when allowed, otherwise the lose popup; any other ending is
    /// the gift win. WIN and GAMEOVER have no Update case, so the game idles there.
    /// </summary>
    void ShowGameOverUI()
    {
        if (fell)
        {
            if(!ShowWatchAddPopUp())
                GameLost();
            
        } else
        {
            SoundController.instance.PlaySound(Sounds.JumperWin);
            winPopUp.gameObject.SetActive(true);
            winPopUp.InitPopupData(CreateRewardData());
            jumperState = JumperState.WIN;
        }
        isGameOverComplete = true;
    }
    private void GameLost() {
        losePopUp.gameObject.SetActive(true);
        losePopUp.InitPopupData(CreateRewardData());
        jumperState = JumperState.GAMEOVER;
    }
    #endregion
    #region Controlling the animal
    /// <summary>
    /// Mid-jump, only presses in the second half are queued, and earlier ones are dropped.
    /// Otherwise, unless the animal is on the last column, it jumps diagonally up and right, and
    /// one new row is generated to stay ahead.
    /// </summary>
    void GoRight()
    {
        if (jumping)
        {
            if (jumpTime > 0.5f)
            {
                queuedInput = 1;
            }
        }
        else
        {
            if (animalX < gridWidth - 1)
            {
                if (currentPlatform != null) currentPlatform.hasAnimal = false;
                animalY++;
                animalX++;
                jumping = true;
                jumpStart = animal.transform.position;
                jumpEnd = new Vector3(GridX(animalX), animalY * platformSpacing, 0f);
                skelAnim.AnimationState.SetAnimation(0, "InTheAir", true);
                GenerateRow();
                SoundController.instance.PlaySound(clipJump);
            }
        }
    }

    /// <summary>
    /// Mirror of GoRight toward the left, stopping at column 0.
    /// </summary>
    void GoLeft()
    {
        if (jumping)
        {
            if (jumpTime > 0.5f)
            {
                queuedInput = -1;
            }
        }
        else
        {
            if (animalX > 0)
            {
                if (currentPlatform != null) currentPlatform.hasAnimal = false;
                animalY++;
                animalX--;
                jumping = true;
                jumpStart = animal.transform.position;
                jumpEnd = new Vector3(GridX(animalX), animalY * platformSpacing, 0f);
                skelAnim.AnimationState.SetAnimation(0, "InTheAir", true);
                GenerateRow();
                SoundController.instance.PlaySound(clipJump);
            }
        }
    }
    #endregion
}
