/*
 * Runs the main room scene as a singleton. It fades between the menu, the room and the mini-game
 * scenes. It rebuilds the saved room from SavedData keys: trash, gifts, animals, toys, beds and
 * the matching machine. It spawns bought objects and saves them under those same keys, and it
 * resizes the room walls to fit whatever is placed. It also decides what happens when an animal is
 * dropped onto a pod, toy or bed. Update is a small state machine on goBack, playScene and
 * gameStarted/inGame, and each branch waits for FadeOut to reach full black before it acts. Awake
 * must run first, because every static helper reaches the scene through instance, and GameStarted
 * calls LoadData before granting the offline coin gift.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalneNor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class World : MonoBehaviour {

    public static int toyCount = 19;
    public bool goBack;
    public int animalId;
    public List<Decoration> decorations = new List<Decoration>();
    /// <summary>
    /// Stays true until the last line of Start, so ToggleMusic and ToggleSFX skip the click sound
    /// for calls made while Start restores the saved toggle states.
    /// </summary>
    private bool skipSound = true;
    [HideInInspector]
    public float roomWidthLeft = 20;
    [HideInInspector]
    public float roomWidthRight = 20;
    public List<GameObject> toys = new List<GameObject>();
    /// <summary>
    /// Alpha of imgFade; it starts at 1, so the scene opens black and Update's default branch fades
    /// it in at 2 per second.
    /// </summary>
    private float fade = 1.0f;
    /// <summary>
    /// Set in Awake; all the static methods below dereference it, so they fail if called before any
    /// World has woken.
    /// </summary>
    public static World instance;
    public GameObject uiMenu;
    public GameObject uiGame;

    [HideInInspector]
    public TrashList listTrash = new TrashList();
    [HideInInspector]
    public GiftList listGifts = new GiftList();

    public ShopItemData[] shopItems;
    public ShopItemData[] shopItemsIAP;
    public ShopItemData[] selectedShopItems;
    private bool matchingMachineUnlocked = false;
    public CanvasGroup matchingMachineShopGroup;
    public GameObject matchingMachineShopButton;
    public Image imgFade;
    public List<GameObject> beds = new List<GameObject>();
    public List<AnimalBehaviour> animals = new List<AnimalBehaviour>();
    public List<AnimalBabyBehaviour> newborns = new List<AnimalBabyBehaviour>();
    public List<AnimalBabyBehaviour> newbornsHatched = new List<AnimalBabyBehaviour>();
    public List<AnimalBabyBehaviour> babyAnimals = new List<AnimalBabyBehaviour>();
    public List<Decoratable> decoratables = new List<Decoratable>();
    public AnimalBehaviour draggingAnimal;
    [HideInInspector]
    public bool isDraggingAnimal = false;
    /// <summary>
    /// Static and shared by every animal: Update counts it down and AnimalsCanInteract resets it
    /// from timeBetweenAnimalInteraction.
    /// </summary>
    private static float animalInteractionCountdown;
    private static float timeBetweenAnimalInteraction;
    public float _timeBetweenAnimalInteraction = 1.0f;
    public AnimationCurve[] animationCurves;
    /// <summary>
    /// Build index of the mini-game scene to load, with -1 meaning none; the Play methods set it
    /// and Update loads that scene once the fade is fully black.
    /// </summary>
    private int playScene = -1;
    /// <summary>
    /// Counts down in Update while inGame so that "LastTime" is written about once per second.
    /// </summary>
    private float saveTimeTimer = 1f;
    public GameObject emergencyDebugExit;
    public Transform transformPlayButton;
    public ToyBall ball;
    public Material matPostcard;
    public GameObject prefabFXStars;
    public Painting[] paintings;
    public GameObject uiGamesList;
    public GameObject prefabAnimalBaby;
    public GameObject prefabAnimal;
    public GameObject initAnimalSkeleton;
    public Spine.Unity.SkeletonDataAsset skeletonDataToLoad;
    public GameObject prefabStarExplode;
    public GameObject uiGames;

    public MusicController musicController;

    public static GameObject uiContainer; public Transform uiShopButton;
    public LayerMask groundMask;
    public Text textShopCoins;
    public ItemBehaviour uiFoodBox;
    public ItemBehaviour uiMilkBottle;
    public GameObject[] prefabsPopup;
    public GameObject[] prefabsToys;
    public GameObject[] prefabsBeds;
    public Transform leftWall;
    public Transform rightWall;
    public GameObject prefabMatchingMachine;
    public AudioSource sourceSFX;
    public AudioMixer mixer;

    public Canvas canvas;

    public int[] animalIds;
    public float[] timersEggHatch;
    public float[] timersNewbornFeed;
    public float[] timersBabyFeed;
    public float[] timersAdultSleep;
    public float[] timersMatching;
    public int[] coinsAfterSleep;
    [HideInInspector]
    public static float sceneDepth;
    public static float sceneLength;
    public static float sideWallAngleTan;
    public static float sideWallAngleRads;
    /// <summary>
    /// Static, so the value survives SceneManager.LoadScene; when the scene reloads while this is
    /// still true, Start skips the menu and calls GameStarted directly.
    /// </summary>
    public static bool inGame = false;
    /// <summary>
    /// Set by StartGame to request the menu-to-room transition; Update clears it and sets inGame
    /// once the fade is fully black.
    /// </summary>
    public static bool gameStarted = false;
    public Foreground foreground;
    [HideInInspector]
    public static Camera uiCam;
    [HideInInspector]
    public static CoinsBar coinsBar;
    public Transform gameParent;
    public Transform decorateParent;
    public GameObject prefabGiftCoins;
    public static bool tutorialMode = false;
    public float[] eggPositions;

    public Camera _uiCam = null;
    public Camera gameCamera = null;
    public CameraMovement camMovement = null;
    public Machine machine = null;
    public CoinsBar _coinsBar = null;
    public GameObject _uiContainer = null;
    public GameObject uiShopFake;
    public GameObject prefabShopFakeButton;
    public GameObject uiShop;
    public GameObject uiShopIAP;
    [HideInInspector]
    public GameObject selectedShop;
    public CanvasGroup uiNoDecorateGroup;
    public CanvasGroup uiCoinsBar;
    public Transform uiShopFakeContainer;
    public SpawnData[] spawnDataObjects;
    [HideInInspector]
    public GameObject[] prefabsTrash;
    public Toggle toggleSFX;
    public Toggle toggleMusic;
    public Text textFps;
    public GameObject prefabCoin;
    public PopupMatchingScheme machineSchemePopup;
    /// <summary>
    /// Index into paintings to scroll to and highlight on the next GameStarted, or -1 for none;
    /// GameStarted resets it to -1 after use.
    /// </summary>
    public static int newPainting = -1;
    /// <summary>
    /// AnimalTypes index of the adult to scroll to and play ShowHatReceiveFX on during LoadData, or
    /// -1 for none; it is reset once handled.
    /// </summary>
    public static int recipientAnimal = -1;
    public static bool firstRun = true;
    public bool decorateMode = false;
    public GameObject uiNoDecorate;
    public GameObject uiDecorate;
    [HideInInspector]
    public bool popupActive = false;

    /// <summary>
    /// Compared in TryCreateCoinRewardGift against the seconds since the stored "appExitTime".
    /// </summary>
    private const int COIN_REWARD_AFTER_TIME = 3600; // in seconds aka 1h
    [HideInInspector]
    public PopupController watchAdGetCoinsPopup;
    [HideInInspector]
    public PopupController watchAdToSpeedupPopup;

    [HideInInspector]
    public ShopController shopController = null;
    [HideInInspector]
    public GamesManager gamesManager;
    [HideInInspector]
    public PanelAdController panelAd = null;
    [HideInInspector]
    public Trophies trophies = null;
    [HideInInspector]
    public PopupController privacyPolicy;
    public bool unlockAll;
    public IAPItem IAPobject;
    public Image IapFade;
    public GameObject poofFX;
    public GameObject toyInteractFX;
    public Spine.Skeleton[] skeletons;
    public int skeletonIndex;
    private float notificationTimer;
    /// <summary>
    /// Sets unlockAll, which makes both watch-ad popup openers return early. It also hides the IAP
    /// offer, its particles, the add-coins button and the restore-purchase object, then refreshes
    /// the shop so it reflects the change.
    /// </summary>
    public void FinalizeUnlockAllIAP() {
        SetIAPFade(0);
        unlockAll = true;
        shopController.RefreshShop();
        IAPobject.gameObject.SetActive(false);
        iapShopParticles.SetActive(false);
        coinsBar.addCoinsButton.gameObject.SetActive(false);
        AdServices.state = 0;
        restorePurchase.SetActive(false);
    }
    /// <summary>
    /// The overlay blocks raycasts only while its alpha is non-zero, so a fully transparent overlay
    /// never swallows taps.
    /// </summary>
    public void SetIAPFade(float _fadeValue) {
        IapFade.raycastTarget = false;
        if (_fadeValue != 0) {
            IapFade.raycastTarget = true;
        }
        IapFade.color = new Color(0, 0, 0, _fadeValue);
    }

    #region FIREBASE ANALYTICS

    public void TrackPurchase() {

    }

    #endregion

    #region GAMES

    /// <summary>
    /// Each Play method only records the target scene; 5 here, 2 for Jumper, 3 for Drawing and 4
    /// for Basketball. Update performs the load after fading out, and the "&lt;game&gt;_isPlayed"
    /// flag is keyed by the GamesList name.
    /// </summary>
    public void PlayPostcard() {
        playScene = 5;
        SavedData.SetInt(GamesList.Postcard.ToString() + "_isPlayed", 1);
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        AnalyticsWrapper.TrackEventOnce("PlayedGame", "Played Game", "Postcard");
    }

    public void PlayJumper() {
    }
    public void PlayJumperV2() {
        playScene = 2;
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        SavedData.SetInt(GamesList.Jumper.ToString() + "_isPlayed", 1);
        AnalyticsWrapper.TrackEventOnce("PlayedGame", "Played Game", "Jumper");
    }
    public void PlayDrawing() {
        playScene = 3;
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        SavedData.SetInt(GamesList.Drawing.ToString() + "_isPlayed", 1);
        AnalyticsWrapper.TrackEventOnce("PlayedGame", "Played Game", "Coloring");
    }

    public void PlaySequence() {
    }

    public void PlayBasketball() {
        playScene = 4;
        SavedData.SetInt(GamesList.Basketball.ToString() + "_isPlayed", 1);
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        AnalyticsWrapper.TrackEventOnce("PlayedGame", "Played Game", "Basketball");
    }

    /// <summary>
    /// DeactivateNoDecorateGroup cancels any drag in progress and hides the badges while the list
    /// is open; GamesClose reverses this.
    /// </summary>
    public void GamesOpen() {
        uiGamesList.SetActive(true);
        gamesManager.ActivateGameList();
        DeactivateNoDecorateGroup();
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
    }
    public void GamesClose() {
        uiGamesList.SetActive(false);
        ActivateNoDecorateGroup();
        // Clears the popup flag so room input is treated as unblocked again.
        popupActive = false;
    }

    #endregion

    /// <summary>
    /// Returns the first entry of eggPositions with no newborn within 1 unit on x. For example,
    /// with entries {-3, 0, 3} and newborns at x -2.5 and 0.6, -3 and 0 are both taken, so 3 is
    /// returned. If the array is empty or every slot is taken, it falls back to 0.
    /// </summary>
    public float GetEggXPos() {
        int len = eggPositions.Length;
        for (int i = 0; i < len; i++) {
            bool available = true;
            for (int j = 0; j < newborns.Count; j++) {
                if (Mathf.Abs(eggPositions[i] - newborns[j].transform.position.x) < 1) {
                    available = false;
                    break;
                }
            }
            if (available) {
                return eggPositions[i];
            }
        }
        return 0;
    }
    public void Youtube() {
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        Application.OpenURL("https://videos.example/channel/kids-games");
    }
    public void MoreGames() {
    }
    /// <summary>
    /// The ad panel is hidden while the policy popup is open; ClosePrivacyPolicy shows it again
    /// unless this is the first run.
    /// </summary>
    public void PrivacyPolicy() {        
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);        
        privacyPolicy.gameObject.SetActive(true);
        panelAd.Hide();
    }
    public void ClosePrivacyPolicy() {
        if (!SavedData.first_run) {
            panelAd.Show();
        }
    }
    /// <summary>
    /// The tutorial runs only while the saved "tutorialMode" key is still 0; Update sets that key
    /// to 1 when the first mini-game scene is loaded.
    /// </summary>
    public void StartGame() {
        if (SavedData.GetInt("tutorialMode", 0) == 0) {
            tutorialMode = true;
        }
        gameStarted = true;
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        AnalyticsWrapper.TrackEventOnce("ClickedPlay", "Clicked Play");
    }
    /// <summary>
    /// Requests the room transition like StartGame, but without the tutorial check, the sound or
    /// the analytics event.
    /// </summary>
    public void StartGameSave() {
        gameStarted = true;
    }
    public void CheckForItemsToBuy() {
        shopController.CanPurchaseNewEgg();
    }
    /// <summary>
    /// Uses selectedShop, which Start assigns, so this must not be called before Start; it also
    /// permanently hides the new-item badge and restores the shop button's scale to one.
    /// </summary>
    public void Shop() {
        selectedShop.SetActive(true);
        DeactivateNoDecorateGroup();
        shopController.RefreshShop();
        shopController.newItemNotification.HidePermanent();
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        uiShopButton.localScale = Vector3.one;
        AnalyticsWrapper.TrackEventOnce("OpenedShop", "Opened Shop");
    }
    /// <summary>
    /// Refreshes the shop and rechecks whether a new egg can be bought, so the badge state matches
    /// any purchase made while the shop was open.
    /// </summary>
    public void ShopClose() {
        selectedShop.SetActive(false);
        ActivateNoDecorateGroup();
        popupActive = false;
        shopController.RefreshShop();
        shopController.CanPurchaseNewEgg();
    }
    /// <summary>
    /// Ends any food-box or milk-bottle interaction so a drag does not continue under a popup or
    /// panel.
    /// </summary>
    private void ResetDraggableItems() {
        uiFoodBox.CancelInteraction();
        uiMilkBottle.CancelInteraction();
    }
    /// <summary>
    /// Shows or hides the panel of spawn buttons that InitShopFake builds.
    /// </summary>
    public void ShopFake() {
        uiShopFake.SetActive(!uiShopFake.activeInHierarchy);
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
    }

    public void ToggleMusic() {
        if (!skipSound) {
            SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        }
        // 0 dB plays the group at its mixer level and -80 dB effectively silences it; the value is
        // set on an exposed mixer parameter.
        mixer.SetFloat("MusicVolume", toggleMusic.isOn ? 0f : -80f);
        // Stored in PlayerPrefs rather than SavedData; Start reads it with a default of 1 (on).
        PlayerPrefs.SetInt("Music", toggleMusic.isOn ? 1 : 0);
    }
    public void ToggleSFX() {
        if (!skipSound) {
            SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        }
        mixer.SetFloat("SFXVolume", toggleSFX.isOn ? 0f : -80f);
        PlayerPrefs.SetInt("SFX", toggleSFX.isOn ? 1 : 0);
    }
    /// <summary>
    /// Does nothing outside the room; inside it, goBack makes Update fade out and then call
    /// GameStopped.
    /// </summary>
    public void Back() {
        if (inGame) {
            PlayerPrefs.SetInt("onceJumpInterstitial", 1);
            goBack = true;
            SoundController.instance.PlaySound(Sounds.ButtonExit, 1, false, 0, 0);
        }
    }

    /// <summary>
    /// Linear search of adult-stage animals only; babies in babyAnimals are not searched, and null
    /// is returned when no id matches.
    /// </summary>
    public AnimalBehaviour FindAnimalByID(int id) {
        for (int i = 0, len = animals.Count; i < len; i++) {
            if (animals[i].animalData.id == id) {
                return animals[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Adds one button per SpawnData entry. Because d is declared inside the loop, each lambda
    /// captures its own entry, so every button spawns the entry it is labelled with.
    /// </summary>
    private void InitShopFake() {
        for (int i = 0, len = spawnDataObjects.Length; i < len; i++) {
            SpawnData d = spawnDataObjects[i];
            GameObject b = Instantiate(prefabShopFakeButton, uiShopFakeContainer);
            b.transform.GetChild(0).GetComponent<Text>().text = d.name;
            b.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                SpawnObject(d);
            });
        }
    }
    /// <summary>
    /// Builds an inert copy of a room object for decorate mode under decorateParent.
    /// DestroyImmediate strips every non-Transform component from the root at once, so they are
    /// gone before DecorateObject is added in the same frame. Child objects carrying a Timer are
    /// removed too. DecorateObject keeps dTransform so that leaving decorate mode can copy the new
    /// position back.
    /// </summary>
    private void SpawnDecorateObject(GameObject obj, Transform dTransform) {
        GameObject g = Instantiate(obj, dTransform.position, Quaternion.identity, decorateParent);
        Decoratable d = g.GetComponent<Decoratable>();
        d.touchable.type = TouchableTypes.DecorateObject;
        Component[] c = g.GetComponents<Component>();
        for (int i = 0, len = c.Length; i < len; i++) {
            Component comp = c[i];
            if (!(comp is Transform)) {
                DestroyImmediate(comp);
            }
        }
        Timer[] timers = g.GetComponentsInChildren<Timer>();
        for (int i = 0, len = timers.Length; i < len; i++) {
            Destroy(timers[i].gameObject);
        }
        DecorateObject dob = g.AddComponent<DecorateObject>();
        dob.originalTransform = dTransform;
        d.touchable.decorateObject = dob;
    }
    
    /// <summary>
    /// Matches by the enum name of the animal type. Adults are searched first, stopping at the
    /// first match and skipping entries with no animalData. Any baby match is then returned at
    /// once, overriding the adult result. The result is AnimalLifeTypes.Null when neither list has
    /// that type.
    /// </summary>
    public AnimalLifeTypes GetAnimalLifeType(string _skin) {
        AnimalLifeTypes value = AnimalLifeTypes.Null;
        foreach (AnimalBehaviour animal in animals) {
            if (animal.animalData != null) {
                if (animal.animalData.type.ToString() == _skin) {
                    value = animal.animalData.lifeType;
                    break;
                }
            }
        }
        foreach (AnimalBabyBehaviour babyAnimal in babyAnimals) {
            if (babyAnimal.animalData.type.ToString() == _skin) {
                return babyAnimal.animalData.lifeType;
            }
        }
        return value;
    }
    /// <summary>
    /// True if any adult with data, or any baby, has the given type; adults without animalData are
    /// skipped.
    /// </summary>
    public bool AnimalExists(AnimalTypes _skin) {
        bool result = false;
        foreach (AnimalBehaviour animal in animals) {
            if (animal.animalData != null) {
                if (animal.animalData.type == _skin) {
                    result = true;
                    break;
                }
            }
        }
        foreach (AnimalBabyBehaviour babyAnimal in babyAnimals) {
            if (babyAnimal.animalData.type == _skin) {
                return true;
            }
        }
        return result;
    }
    /// <summary>
    /// Only the first adult-list entry whose type name matches decides the result: it is true only
    /// if that entry's life type is Adult. Babies are never checked, and no match gives false.
    /// </summary>
    public bool IsSkinActive(string _skin) {
        bool value = false;
        foreach (AnimalBehaviour animal in animals) {
            if (animal.animalData.type.ToString() == _skin) {
                return (animal.animalData.lifeType == AnimalLifeTypes.Adult);
            }
        }
        return value;
    }
    /// <summary>
    /// Toggling in hides the whole live room under gameParent and builds a movable copy for each
    /// Toy, MatchingMachine and Bed Decoratable; inactive ones are included and other spawn types
    /// are skipped. Toggling out writes each copy's position, and its ScaleByZ child scale, back
    /// onto the copy's originalTransform, then destroys the copies as gameParent becomes visible
    /// again.
    /// </summary>
    public void DecorateMode() {
        decorateMode = !decorateMode;
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        uiDecorate.SetActive(decorateMode);
        uiNoDecorate.SetActive(!decorateMode);
        gameParent.gameObject.SetActive(!decorateMode);
        if (decorateMode) {
            Decoratable[] decoratables = gameParent.GetComponentsInChildren<Decoratable>(true);
            for (int i = 0, len = decoratables.Length; i < len; i++) {
                switch (decoratables[i].spawnType) {
                    case SpawnType.Toy: {
                            // prefabsToys is indexed by the ToyType value, so its order must match
                            // that enum.
                            SpawnDecorateObject(prefabsToys[(int)decoratables[i].toyType], decoratables[i].transform);
                            continue;
                        }
                    case SpawnType.MatchingMachine: {
                            SpawnDecorateObject(prefabMatchingMachine, decoratables[i].transform);
                            continue;
                        }
                    case SpawnType.Bed: {
                            SpawnDecorateObject(prefabsBeds[decoratables[i].bedType], decoratables[i].transform);
                            continue;
                        }
                    default: {
                            continue;
                        }
                }
            }
        }
        else {
            // Destroy takes effect at the end of the frame, so the child count and indices stay
            // valid for the whole loop.
            int count = decorateParent.childCount;
            for (int i = 0; i < count; i++) {
                Transform t = decorateParent.GetChild(i);
                t.GetComponent<DecorateObject>().originalTransform.position = t.position;
                ScaleByZ scale = t.GetComponentInChildren<ScaleByZ>(true);
                if (scale != null) {
                    t.GetComponent<DecorateObject>().originalTransform.GetComponentInChildren<ScaleByZ>(true).transform.localScale = scale.transform.localScale;
                }
                Destroy(t.gameObject);
            }
        }
    }

    

    /// <summary>
    /// Places and saves a new gift box. Without a custom position it uses the camera's x. Every
    /// type except ItemLevel is placed at z 1.5, and Coins is then moved further forward to z -0.5.
    /// The x gets ±0.4 of jitter, and y comes from the ground under z. The gift is added to
    /// listGifts and saved before the Giftbox is configured, and the room is refitted afterwards.
    /// </summary>
    public void CreateGift(GiftboxType type, bool isCustomPos, Vector3 customPos) {
        /* Escolhe uma posição aleatória */
        Vector3 p = customPos;
        if (!isCustomPos) {
            p.x = gameCamera.transform.position.x;
        }
        // The saved counter is one past the display level; for example ToyGiftIndex 3 looks up the
        // item at level 2 and stores giftIndex 2 in the GiftData.
        int toyGiftIndex = SavedData.GetInt("ToyGiftIndex", 0);
        if (type == GiftboxType.ItemLevel) {
            GameObject g = ItemsDisplay.instance.GetDisplayItemByLevel(toyGiftIndex - 1); //SORT
            // An ItemLevel gift takes the display item's x and z. If no item exists at that level,
            // the method returns before anything is created or saved.
            if (g != null) {
                p.x = g.transform.position.x;
                p.z = g.transform.position.z;
                ExtendRoom();
                // When the display is sorted, the index is recomputed from the item itself; the
                // increment offsets the "- 1" applied when the GiftData is built.
                if (ItemsDisplay.instance.sort) {
                    toyGiftIndex = ItemsDisplay.instance.GetToyGiftIndexByItem(g); //SORT
                    toyGiftIndex++;
                }
            }
            else {
                return;
            }
        }
        else {
            p.z = 1.5f;
        }
        if (type == GiftboxType.Coins) {
            p.z = -0.5f;
        }
        p.x += UnityEngine.Random.Range(-0.4f, 0.4f);
        p.y = GetYFromZ(p.z);

        /* Cria e inicia uma caixinha */
        GameObject obj = Instantiate(prefabGiftCoins, p, Quaternion.identity, gameParent);
        // The GiftData coin amount is 10 for Coins and 0 otherwise; giftIndex is stored as a byte.
        GiftData gift = new GiftData(p.x, p.z, (byte)type, (byte)((type == GiftboxType.Coins) ? 10 : 0), (byte)(toyGiftIndex - 1));
        listGifts.list.Add(gift);
        SaveGifts();
        Giftbox b = obj.GetComponent<Giftbox>();
        b.type = type;
        b.giftData = gift;
        b.giftCoinsAmount = 10;

        /* Toca o efeito sonoro */
        SoundController.instance.PlaySound(Sounds.GiftAppear, 1, false, 0, 0);

        ExtendRoom();
    }

    /// <summary>
    /// Buys and places one SpawnData object at z 0.5 in front of the camera. Only one matching
    /// machine is allowed, so the call is ignored while machine is set. Animal eggs take a free egg
    /// slot and get a fresh id. Machines, beds and toys store a "&lt;key&gt; = 1" ownership flag
    /// plus a position, and get a Saveable with the same key. LoadData later uses these keys to
    /// rebuild them.
    /// </summary>
    public void SpawnObject(SpawnData spawnData) {
        if ((spawnData.spawnType == SpawnType.MatchingMachine) && machine != null) { //max of MM machines
            return;
        }
        SoundController.instance.PlaySound(Sounds.Buy, 1, false, 0, 0);
        Vector3 p = Vector3.zero;
        p.x = gameCamera.transform.position.x;
        if (spawnData.spawnType == SpawnType.Animal) {
            p.x = GetEggXPos();
        }
        p.z = 0.5f;
        p.y = GetYFromZ(p.z);
        GameObject o = Instantiate(spawnData.prefab, p, Quaternion.identity, gameParent);
        switch (spawnData.spawnType) {
            case SpawnType.Animal: {
                    AnimalData value = new AnimalData();
                    value.Init(spawnData.animalType, AnimalLifeTypes.Egg);
                    // The type's "<type>Number" key records this egg's id; LoadData reads it back
                    // as the id when restoring a baby of that type.
                    SavedData.SetInt(spawnData.animalType.ToString() + "Number", animalId);
                    value.id = animalId;
                    animalId++;
                    SavedData.SetInt("AnimalId", animalId);
                    // Half the visible width is orthographicSize times aspect. With size 5 and
                    // aspect 2 that is 10, so with both room widths at 20 the camera x is clamped
                    // to between -10 and 10; an egg at x 14 puts the camera at 10.
                    float orthoxWidth = gameCamera.orthographicSize * gameCamera.aspect;
                    Vector3 posa = gameCamera.transform.position;
                    posa.x = Mathf.Clamp(p.x, (0f - roomWidthLeft) + orthoxWidth, roomWidthRight - orthoxWidth);
                    gameCamera.transform.position = posa;
                    o.GetComponent<AnimalBabyBehaviour>().SetAnimalData(value);
                }
                break;
            case SpawnType.MatchingMachine: {
                    machine = o.GetComponent<Machine>();
                    // Entering decorate mode right after instantiation includes the new object,
                    // already under gameParent, among the copies DecorateMode makes, as long as it
                    // carries a Decoratable.
                    DecorateMode();
                    SavedData.SetInt("MatchingMachine", 1);
                    SavePosition("MatchingMachine", p);
                    Saveable mmSave = o.AddComponent<Saveable>();
                    mmSave.key = "MatchingMachine";
                    p.z = 3;
                    p.y = GetYFromZ(p.z);
                    o.transform.position = p;
                }
                break;
            case SpawnType.Bed: {
                    DecorateMode();
                    beds.Add(o);
                    SavedData.SetInt("Bed" + spawnData.bedType, 1);
                    SavePosition("Bed" + spawnData.bedType, p);
                    Saveable bedSave = o.AddComponent<Saveable>();
                    bedSave.key = "Bed" + spawnData.bedType;
                }
                break;
            case SpawnType.Toy: {
                    DecorateMode();
                    toys.Add(o);
                    SavedData.SetInt(spawnData.toyType.ToString(), 1);
                    SavePosition(spawnData.toyType.ToString(), p);
                    Saveable toySave = o.AddComponent<Saveable>();
                    toySave.key = spawnData.toyType.ToString();
                }
                break;
            // Same saving as Toy, but without switching to decorate mode.
            case SpawnType.ToyNoDecorate: {
                    toys.Add(o);
                    SavedData.SetInt(spawnData.toyType.ToString(), 1);
                    SavePosition(spawnData.toyType.ToString(), p);
                    Saveable toySave = o.AddComponent<Saveable>();
                    toySave.key = spawnData.toyType.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Casts straight down from (0, 10, z) for up to 100 units against groundMask, so the floor
    /// height depends only on z and is sampled at x 0; it returns 0 when nothing is hit.
    /// </summary>
    public float GetYFromZ(float z) {
        if (Physics.Raycast((Vector3.up * 10f) + (Vector3.forward * z), Vector3.down, out var hitInfo, 100f, (int)groundMask)) {
            return hitInfo.point.y;
        }
        return 0f;
    }

    /// <summary>
    /// Runs before any Start: it publishes instance, blacks out the screen for the opening fade-in,
    /// builds the spawn buttons and copies the inspector references into the static fields other
    /// classes read.
    /// </summary>
    private void Awake() {
        instance = this;
        imgFade.color = new Color(0.0f, 0.0f, 0.0f, fade);
        InitShopFake();
        coinsBar = _coinsBar;
        uiContainer = _uiContainer;
        uiCam = _uiCam;
    }

    /// <summary>
    /// Registers an adult and refreshes everything that depends on the animal count: egg
    /// affordability, the games badge, and the machine's hint and idle animation when a machine
    /// exists.
    /// </summary>
    public static void AddNewAnimal(AnimalBehaviour _animal) {
        instance.animals.Add(_animal);
        instance.shopController.CanPurchaseNewEgg();
        instance.gamesManager.TryShowNotification();
        if (instance.machine != null) {
            instance.machine.matchingHint.TryShowHint();
            instance.machine.SetMachineIdleAnim();
        }
    }

    /// <summary>
    /// Only x and z are kept, as strings with two decimals (e.g. 3.14159 becomes "3.14"); y is
    /// always recomputed from z with GetYFromZ when loading.
    /// </summary>
    public void SavePosition(string key, Vector3 pos) {
        SavedData.SetString(key + "x", pos.x.ToString("0.00"));
        SavedData.SetString(key + "z", pos.z.ToString("0.00"));
    }
    /// <summary>
    /// A missing key parses as "0", so an unsaved object comes back at the origin.
    /// </summary>
    public Vector3 GetPosition(string key) {
        return new Vector3(float.Parse(SavedData.GetString(key + "x", "0")), 0, float.Parse(SavedData.GetString(key + "z", "0")));
    }
    /// <summary>
    /// Serializes the whole list each time, so every add or remove must be followed by a call to
    /// keep the saved copy in step.
    /// </summary>
    public void SaveTrash() {
        string save = JsonUtility.ToJson(listTrash);
        SavedData.SetJSON("TrashList", save);
    }
    public void SaveGifts() {
        string save = JsonUtility.ToJson(listGifts);
        SavedData.SetJSON("GiftList", save);
    }

    /// <summary>
    /// Refits the room with ExtendRoom, then widens at most one side so that x stays 4 units inside
    /// the limit. For example, with roomWidthRight 12 and x 10, 14 &gt; 12 gives roomWidthRight 14
    /// and a right wall at 13; the right side is checked only when the left did not need widening.
    /// </summary>
    public void ExtendRoomWidth(float x)
    {
        ExtendRoom();
        float margin = 4f;
        if (x - margin < 0 - roomWidthLeft) {
            roomWidthLeft = 0 - x + margin;
            leftWall.localPosition = new Vector3(0 - roomWidthLeft + 1, 2.1f, 5);
        }
        else {
            if (x + margin > roomWidthRight) {
                roomWidthRight = x + margin;
                rightWall.localPosition = new Vector3(roomWidthRight - 1, 2.1f, 5);
            }
        }
    }

    /// <summary>
    /// Sets both limits to the content bounds plus a margin of 4, so the room can shrink as well as
    /// grow; each wall sits 1 unit inside its limit at fixed y 2.1 and z 5.
    /// </summary>
    public void ExtendRoom() {
        float margin = 4f;
        Vector2 width = GetRoomWidth();
        roomWidthLeft = width.x + margin;
        roomWidthRight = width.y + margin;
        leftWall.localPosition = new Vector3(0 - roomWidthLeft + 1, 2.1f, 5);
        rightWall.localPosition = new Vector3(roomWidthRight - 1, 2.1f, 5);
    }

    

    /// <summary>
    /// Both values start at 0, so the result always satisfies min ≤ 0 ≤ max; null paintings and
    /// those marked willDestroy are ignored.
    /// </summary>
    private Vector2 GetPaintingsMinMax()
    {
        float x = 0;
        float y = 0;
        foreach (Painting p in paintings) {
            if (p != null && !p.willDestroy) {
                if (p.transform.position.x < x) {
                    x = p.transform.position.x;
                }
                if (p.transform.position.x > y) {
                    y = p.transform.position.x;
                }
            }
        }
        return new Vector2(x, y);
    }

    /// <summary>
    /// Reads the x values stored in the saved gift data rather than the gift objects; like the
    /// paintings helper, the range always contains 0.
    /// </summary>
    private Vector2 GetGiftsMinMax() {
        float x = 0;
        float y = 0;
        foreach (GiftData item in listGifts.list) {
            if (item != null) {
                if (item.x < x) {
                    x = item.x;
                }
                if (item.x > y) {
                    y = item.x;
                }
            }
        }
        return new Vector2(x, y);
    }

    /// <summary>
    /// Combines the x ranges of display items, trophies, paintings and gifts, each truncated toward
    /// zero, with ±8 as a minimum. For example, minimums {-13.7, -2, 0, -1} and maximums {5.2, 3,
    /// 4, 0} give (13, 8), which ExtendRoom turns into widths of 17 and 12. The local arrays shadow
    /// the fields of the same names.
    /// </summary>
    private Vector2 GetRoomWidth() {

        Vector2 items = ItemsDisplay.instance.GetMinMax();
        Vector2 trophy = trophies.GetMinMax();
        Vector2 paintings = GetPaintingsMinMax();
        Vector2 gifts = GetGiftsMinMax();
        int[] roomWidthLeft = new int[] { (int)items.x, (int)trophy.x, (int)paintings.x, (int)gifts.x, -8 };
        int[] roomWidthRight = new int[] {(int)items.y, (int)trophy.y, (int)paintings.y, (int)gifts.y, 8 };

        return new Vector2(Mathf.Abs(roomWidthLeft.Min()), Mathf.Abs(roomWidthRight.Max()));
    }

    /// <summary>
    /// Rebuilds the room from SavedData in this order: trash, display items, decorations, gifts,
    /// the animal id counter, shop ownership, coins, animals, toys, beds and the machine. It then
    /// spawns trash for the time away and stamps "LastTime". GameStarted calls it after
    /// initializing trophies and paintings, which the ExtendRoom calls in here depend on.
    /// </summary>
    private void LoadData()
    {
        string save = SavedData.GetJSON("TrashList", null);
        if (save != null) {
            // Each restored trash object and its TrashData are linked both ways, through trashData
            // and go.
            listTrash = JsonUtility.FromJson<TrashList>(save);
            for (int i = 0, len = listTrash.list.Count; i < len; i++) {
                Vector3 l = Vector3.zero;
                l.x = listTrash.list[i].x;
                l.z = listTrash.list[i].z;
                l.y = GetYFromZ(l.z);
                GameObject obj = Instantiate(prefabsTrash[listTrash.list[i].type], l, Quaternion.identity, gameParent);
                obj.GetComponent<Touchable>().trashData = listTrash.list[i];
                listTrash.list[i].go = obj;
            }
        }

        ItemsDisplay.instance.DisplayItems();
        if (newPainting > -1) {
            Vector3 posa = Vector3.zero;
            posa.x = paintings[newPainting].transform.position.x;
        }

        //decorations
        for (int i = 0, len = decorations.Count; i < len; i++) {
            if (decorations[i] != null) {
                decorations[i].Init();
            }
        }

        //GiftList
        save = SavedData.GetJSON("GiftList", null);
        if (save != null) {
            listGifts = JsonUtility.FromJson<GiftList>(save);
            for (int i = 0, len = listGifts.list.Count; i < len; i++) {
                Vector3 l = Vector3.zero;
                l.x = listGifts.list[i].x;
                l.z = listGifts.list[i].z;
                GameObject obj = ItemsDisplay.instance.GetDisplayItemByLevel(listGifts.list[i].giftIndex);
                if (obj != null && listGifts.list[i].type == 1) {
                    if (obj.transform.position.x != l.x) {
                        l.x = obj.transform.position.x;
                        l.z = obj.transform.position.z;
                        listGifts.list[i].x = l.x;
                    }
                    if (ItemsDisplay.instance.sort) {
                        listGifts.list[i].giftIndex = (byte)ItemsDisplay.instance.GetToyGiftIndexByItem(obj);
                    }
                }
                else if (l.x == 0) {
                    if (obj != null) {
                        l.x = obj.transform.position.x;
                        l.z = obj.transform.position.z;
                    }
                    else {
                        continue;
                    }
                }
                l.y = GetYFromZ(l.z);
                GameObject g = Instantiate(prefabGiftCoins, l, Quaternion.identity, gameParent); 
                Giftbox b = g.GetComponent<Giftbox>();
                b.type = (GiftboxType)listGifts.list[i].type;
                b.giftCoinsAmount = listGifts.list[i].coinAmount;
                b.giftData = listGifts.list[i];
                listGifts.list[i].go = g;

                ExtendRoom();
                float orthoxWidth = gameCamera.orthographicSize * gameCamera.aspect;
                Vector3 posa = gameCamera.transform.position;
                posa.x = Mathf.Clamp(l.x, (0f - roomWidthLeft) + orthoxWidth, roomWidthRight - orthoxWidth);
                gameCamera.transform.position = posa;
            }
        }
        
        animalId = SavedData.GetInt("AnimalId", 0);
        uiGames.SetActive(SavedData.GetInt("GamesUnlocked", 0) == 1);
        shopController.RefreshShop();

        // An item counts as owned when its "Shop<name>" key is 1; its price button, if any, is
        // hidden.
        foreach (ShopItemData shopItemData in instance.selectedShopItems) {
            if (SavedData.GetInt("Shop" + shopItemData.name, 0) == 1) {
                if (shopItemData.priceButton != null) {
                    shopItemData.priceButton.gameObject.SetActive(false);
                }
                shopItemData.owned = true;
            }
        }
        int count = selectedShopItems.Length;
        coinsBar.value = SavedData.GetInt("Coins", 0);
        coinsBar.text.text = coinsBar.value.ToString();
        count = Enum.GetNames(typeof(AnimalTypes)).Length;

        // The key named after each AnimalTypes value holds the saved life stage, with -1 (absent)
        // meaning no animal of that type. Stages 0 and 1 are rebuilt as baby objects, and higher
        // stages as full animals registered through AddNewAnimal.
        for (int i = 0; i < count; i++) {
            AnimalTypes animalType = (AnimalTypes)i;
            int life = SavedData.GetInt(animalType.ToString(), -1);
            if (life < 0) {
                continue;
            }
            Vector3 pos = GetPosition(animalType.ToString());
            pos.y = GetYFromZ(pos.z);
            pos.z = UnityEngine.Random.Range(0, 200) / 100f;
            // crate baby animal
            if (life <= 1) {
                AnimalData animalData = new AnimalData();
                animalData.Init(animalType, (AnimalLifeTypes)life);
                animalData.id = SavedData.GetInt(animalType.ToString() + "Number", 0);
                GameObject baby = Instantiate(prefabAnimalBaby, pos, Quaternion.identity, gameParent);
                baby.GetComponent<AnimalBabyBehaviour>().SetAnimalData(animalData);
                Saveable saveable = baby.AddComponent<Saveable>();
                saveable.key = animalType.ToString();
                continue;
            }
            //// create animal
            {
                GameObject h = Instantiate(prefabAnimal, pos, Quaternion.identity, gameParent);
                Saveable saveable = h.AddComponent<Saveable>();
                saveable.key = animalType.ToString();
                AnimalBehaviour animal = h.GetComponent<AnimalBehaviour>();
                animal.forceInit = true;
                animal.initAs = (AnimalTypes)i;
                // The enum index i and the saved stage are passed to InitStart through initAs,
                // lifeType and forceInit.
                animal.lifeType = (AnimalLifeTypes)life;
                animal.InitStart();
                AddNewAnimal(animal);
                // The animal flagged by recipientAnimal gets the camera scrolled to it and the hat
                // effect, once only, since the flag is reset here.
                if (recipientAnimal == i) {
                    ExtendRoom();
                    float orthoxWidth = gameCamera.orthographicSize * gameCamera.aspect;
                    Vector3 posa = gameCamera.transform.position;
                    posa.x = Mathf.Clamp(pos.x, (0f - roomWidthLeft) + orthoxWidth, roomWidthRight - orthoxWidth);
                    gameCamera.transform.position = posa;
                    recipientAnimal = -1;
                    animal.ShowHatReceiveFX();
                }
            }
        }
        // prefabsToys is indexed by ToyType value here as in DecorateMode, so both must share one
        // order.
        count = Enum.GetNames(typeof(ToyType)).Length;
        for (int i = 0; i < count; i++) {
            if (SavedData.GetInt(((ToyType)i).ToString(), 0) == 1) {
                Vector3 pos = GetPosition(((ToyType)i).ToString());
                pos.y = GetYFromZ(pos.z);
                GameObject obj = Instantiate(prefabsToys[i], pos, Quaternion.identity, gameParent);
                toys.Add(obj);
                Saveable saveable = obj.AddComponent<Saveable>();
                saveable.key = ((ToyType)i).ToString();
            }
        }
        //beds
        count = 12;//beds amount
        for (int i = 0; i < count; i++) {
            if (SavedData.GetInt("Bed" + i, 0) == 1) {
                Vector3 pos = GetPosition("Bed" + i);
                pos.y = GetYFromZ(pos.z);
                GameObject obj = Instantiate(prefabsBeds[i], pos, Quaternion.identity, gameParent);
                beds.Add(obj);
                Saveable saveable = obj.AddComponent<Saveable>();
                saveable.key = "Bed" + i;
            }
        }
        if (SavedData.GetInt("MatchingMachine", 0) == 1) {
            Vector3 pos = GetPosition("MatchingMachine");
            pos.y = GetYFromZ(pos.z);
            GameObject obj = Instantiate(prefabMatchingMachine, pos, Quaternion.identity, gameParent);
            machine = obj.GetComponent<Machine>();
            Saveable saveable = obj.AddComponent<Saveable>();
            saveable.key = "MatchingMachine";
        }
        // With no saved "LastTime" the default is now, so a first load counts zero elapsed time
        // and spawns no extra trash.
        DateTime lastSave = DateTime.Parse(SavedData.GetString("LastTime", DateTime.Now.ToString()));

        //Egg trash spawner
        int maxTrash = 5;
        if (animals.Count == 2) {
            maxTrash = 8;
        }
        else if (animals.Count == 3) {
            maxTrash = 10;
        }
        else if (animals.Count >= 4) {
            maxTrash = animals.Count + 8;
        }
        // One batch per full 5 minutes away, with one item per adult, capped and minus the trash
        // already present. For example, 3 adults and 1500 s away give 5 × 3 = 15, capped to 10;
        // with 4 items already saved, 6 are spawned. A result of zero or less spawns nothing.
        int trashToSpawn = (Mathf.Min(maxTrash, Mathf.FloorToInt((float)(DateTime.Now.Subtract(lastSave).TotalSeconds / 300)) * animals.Count)) - listTrash.list.Count;
        for (int i = 0; i < trashToSpawn; i++) {
            // The integer Range excludes its upper bound, giving 0 to Length - 2; shifting values
            // of 3 and above up by one skips index 3 and can still reach the last prefab.
            int rnd = UnityEngine.Random.Range(0, prefabsTrash.Length - 1);
            //Remove observation tower spawn
            if (rnd >= 3) {
                rnd++;
            }
            // x stays 1 unit inside the current limits, so trash lands between the walls; z is 0
            // to 2.
            Vector3 pos = new Vector3(
                UnityEngine.Random.Range(0f - roomWidthLeft + 1, roomWidthRight - 1),
                0,
                UnityEngine.Random.Range(0, 2f));
            pos.y = GetYFromZ(pos.z);            
            GameObject g = Instantiate(prefabsTrash[rnd], pos, Quaternion.identity, gameParent);
            TrashData tdata = new TrashData(g.transform.position.x, g.transform.position.z, (byte)rnd, 1);
            g.GetComponent<Touchable>().trashData = tdata;
            listTrash.list.Add(tdata);
            // Saves after every spawned item, so the saved list matches the room even if the loop
            // stops partway.
            SaveTrash();
        }
        ExtendRoom();
        // Restamping here means the trash for this time away is counted only once.
        SavedData.SetString("LastTime", DateTime.Now.ToString());
    }

    public void DebugExit() {
        Application.Quit();
    }

    public void DebugClick() {
    }

    [HideInInspector]
    public GameObject restorePurchase;
    public GameObject iapShopParticles;

    private int debugClickCounter = 0;

    public void DebugCheckPass() {
        if (debugPass.text == "") {
            DebugMode(true);
        }
        else {
            debugPass.gameObject.SetActive(false);
            DebugMode(false);
        }
    }

    public InputField debugPass;

    public GameObject debugObj;

    /// <summary>
    /// Shows or hides the debug panel as requested, and always hides the password field.
    /// </summary>
    public void DebugMode(bool _value) {
        debugObj.SetActive(_value);
        debugPass.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the unlock-all product flag to SavedData before applying the same changes a completed
    /// purchase would.
    /// </summary>
    public void DebugUnlockAll() {
        SavedData.SetInt(Purchaser.PRODUCT_UNLOCK_ALL, 1);
        FinalizeUnlockAllIAP();
    }

    /// <summary>
    /// Clears previously scheduled notifications, since OnApplicationQuit schedules a new hatch
    /// notification each time. It builds one Spine skeleton per animal type except one, all sharing
    /// a single SkeletonData. It enters the room directly when the static inGame is still set, and
    /// otherwise shows the menu and the ad panel after the first run. It then restores the
    /// interaction interval and the sound toggles, and finally sets skipSound to false.
    /// </summary>
    private void Start() {
        LocalNotification.ClearNotifications();
        if (Debug.isDebugBuild) {
            emergencyDebugExit.SetActive(true);
        }
        firstRun = false;

        
        selectedShop = uiShop;
        selectedShopItems = shopItems;
        uiMenu.SetActive(true);
        Spine.SkeletonData skeletonData = skeletonDataToLoad.GetSkeletonData(true);
        int skinCount = Enum.GetNames(typeof(AnimalTypes)).Length-1;
        skeletons = new Spine.Skeleton[skinCount];
        for (int i = 0; i < skinCount; i++) {
            skeletons[i] = new Spine.Skeleton(skeletonData);
        }
        if (inGame) {
            gameStarted = true;
            GameStarted();
        }
        else {
            if (!SavedData.first_run) {
                panelAd.Show();
            }
        }
        ScaleByZ.offs = 0;
        Application.targetFrameRate = 60;
        timeBetweenAnimalInteraction = _timeBetweenAnimalInteraction;
        animalInteractionCountdown = timeBetweenAnimalInteraction;
        toggleMusic.isOn = PlayerPrefs.GetInt("Music", 1) == 1;
        toggleSFX.isOn = PlayerPrefs.GetInt("SFX", 1) == 1;
        matchingMachineUnlocked = SavedData.GetInt("MatchingMachineUnlocked", 0) == 1;
        skipSound = false;
    }

    /// <summary>
    /// Whole seconds since the Unix epoch in UTC, truncated to int; "appExitTime" is stored in this
    /// form.
    /// </summary>
    private int GetTime() {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
    }

    /// <summary>
    /// Schedules the hatch notification, records the exit time for the offline coin reward, then
    /// flushes SavedData so both writes are persisted.
    /// </summary>
    private void OnApplicationQuit() {
        AddHatchNotification();
        SavedData.SetInt("appExitTime", GetTime());
        SavedData.Save();
    }

    /// <summary>
    /// Wipes SavedData and deletes Picture0.png to Picture3.png from persistentDataPath when they
    /// exist.
    /// </summary>
    public void ClearData() {
        SavedData.Clear();
        for (int i = 0; i < 4; i++) {
            string path = Application.persistentDataPath + "/Picture" + i + ".png";
            if (System.IO.File.Exists(path)) {
                System.IO.File.Delete(path);
            }
        }
    }

    /// <summary>
    /// Saves, forces decorate mode off, destroys everything under both parents, then reloads scene
    /// 1. The new World's Start sees inGame false and shows the menu.
    /// </summary>
    private void GameStopped() {
        SavedData.Save();
        decorateMode = false;
        uiDecorate.SetActive(decorateMode);
        uiNoDecorate.SetActive(!decorateMode);
        gameParent.gameObject.SetActive(!decorateMode);

        int count = gameParent.childCount;
        for (int i = 0; i < count; i++) {
            Destroy(gameParent.GetChild(i).gameObject);
        }

        count = decorateParent.childCount;
        for (int i = 0; i < count; i++) {
            Destroy(decorateParent.GetChild(i).gameObject);
        }
        uiMenu.SetActive(true);
        uiGame.SetActive(false);
        if (!SavedData.first_run) {
            panelAd.Show();
        }
        SceneManager.LoadScene(1);

    }

    /// <summary>
    /// Called once the fade is black. It hides the ad panel and switches the UI to the room.
    /// Trophies and paintings are initialized first, because LoadData sizes the room from their
    /// positions. It then rebuilds the room, grants any offline coin gift and handles pending
    /// highlights. Finally it spawns a starting egg when the room has no animals.
    /// </summary>
    private void GameStarted() {
        Vector3 p = Vector3.zero;
        p.x = gameCamera.transform.position.x;
        p.z = 2.5f;
        p.y = GetYFromZ(p.z);
        panelAd.Hide();
        uiMenu.SetActive(false);
        uiGame.SetActive(true);
        trophies.InitTrophies();

        // This clamp uses the room widths as they stand before LoadData refits them; it indexes
        // trophies by trophieLevel - 1, so the flag assumes a level of at least 1.
        if (SavedData.GetInt("scrollToTrophy", 0) == 1) {
            float orthoxWidth = gameCamera.orthographicSize * gameCamera.aspect;
            Vector3 posa = gameCamera.transform.position;
            posa.x = Mathf.Clamp(trophies.trophies[trophies.trophieLevel - 1].transform.position.x, (0f - roomWidthLeft) + orthoxWidth, roomWidthRight - orthoxWidth);
            gameCamera.transform.position = posa;
            Instantiate(prefabFXStars, new Vector3(trophies.trophies[trophies.trophieLevel - 1].transform.position.x, 3.4f, 6f), Quaternion.identity);
            SavedData.SetInt("scrollToTrophy", 0);
            SoundController.instance.PlaySound(Sounds.BoxOpen, 1, false, 0, 0);
        }
        foreach (Painting painting in paintings) {
            painting.InitPainting();
        }

        LoadData();
        TryCreateCoinRewardGift();
        if (newPainting > -1) {
            float orthoxWidth = gameCamera.orthographicSize * gameCamera.aspect;
            Vector3 posa = gameCamera.transform.position;
            posa.x = Mathf.Clamp(paintings[newPainting].transform.position.x, (0f - roomWidthLeft) + orthoxWidth, roomWidthRight - orthoxWidth);
            gameCamera.transform.position = posa;
            Instantiate(prefabFXStars, new Vector3(paintings[newPainting].transform.position.x, 3.4f, 6), Quaternion.identity);
            newPainting = -1;
            SoundController.instance.PlaySound(Sounds.BoxOpen, 1, false, 0, 0);
        }
        
        // Only when both the adult and baby lists are empty after loading does a new cat egg
        // appear, with an id taken from and saved back to the counter.
        if (babyAnimals.Count == 0 && animals.Count == 0) {
            GameObject egg = Instantiate(prefabAnimalBaby, p, Quaternion.identity, gameParent);
            AnimalData a = new AnimalData();
            a.Init(AnimalTypes.cat, AnimalLifeTypes.Egg);
            SavedData.SetInt("catNumber", animalId);
            a.id = animalId;
            animalId++;
            SavedData.SetInt("AnimalId", animalId);
            egg.GetComponent<AnimalBabyBehaviour>().SetAnimalData(a);
        }
        ActivateNoDecorateGroup();
    }

    /// <summary>
    /// Grants one coin gift when at least 3600 s have passed since the last quit or reward, however
    /// long the absence was. For example, 5400 s away gives one gift. appExitTime is then reset to
    /// now, so reopening right away gives nothing.
    /// </summary>
    private void TryCreateCoinRewardGift() {
        int timeNow = GetTime();
        int timeLastExit = SavedData.GetInt("appExitTime", timeNow); // first time it will be the same time so no coins reward
        int timeOffline = timeNow - timeLastExit;
        if (timeOffline >= COIN_REWARD_AFTER_TIME) {
            CreateGift(GiftboxType.Coins, false, Vector3.zero);
            SavedData.SetInt("appExitTime", GetTime());
        }
    }

    /// <summary>
    /// Raises the overlay alpha by 2 per second, taking about half a second from clear to black,
    /// and reports true once it reaches 1. The value is not clamped, so the fade-in branch in
    /// Update starts from wherever it stopped.
    /// </summary>
    private bool FadeOut() {
        fade += Time.deltaTime * 2;
        imgFade.color = new Color(0.0f, 0.0f, 0.0f, fade);
        if (fade >= 1.0f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens at most one coins popup at a time, since the reference stays set while the popup
    /// exists, and never once unlockAll is set. SetAsLastSibling moves the fade image to the end of
    /// its parent's children, which Unity UI draws last.
    /// </summary>
    public void OpenWatchAdGetCoinsPopUp() {
        if (unlockAll) return;
        
        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        if (watchAdGetCoinsPopup == null) {
            watchAdGetCoinsPopup = CreatePopup(Popups.WatchAdGetCoins).GetComponent<PopupController>();
            imgFade.transform.SetAsLastSibling();
            DeactivateNoDecorateGroup();
            AnalyticsWrapper.TrackEventOnce("ClickedAddCoins", "Clicked Add Coins");
        }
    }

    /// <summary>
    /// Same single-instance rule as the coins popup; the popup is told which egg to speed up.
    /// </summary>
    public void OpenWatchAdToSpeedUpPopUp(AnimalBabyBehaviour _egg) {
        if (unlockAll) return;

        SoundController.instance.PlaySound(Sounds.ButtonClick, 1, false, 0, 0);
        if (watchAdToSpeedupPopup == null) {
            watchAdToSpeedupPopup = CreatePopup(Popups.AdSkipEggHatching).GetComponent<PopupController>();
            imgFade.transform.SetAsLastSibling();
            watchAdToSpeedupPopup.SetAnimalBaby(_egg);
            DeactivateNoDecorateGroup();
        }
    }


    /// <summary>
    /// The counterpart of ActivateNoDecorateGroup: it is called when a panel or popup opens and
    /// cancels drags and hides both badges. The activate side re-evaluates whether each badge
    /// should show.
    /// </summary>
    public void DeactivateNoDecorateGroup() {
        ResetDraggableItems();
        shopController.newItemNotification.Hide();
        gamesManager.gamesNotification.Hide();
    }

    public void ActivateNoDecorateGroup() {
        shopController.CanPurchaseNewEgg();
        gamesManager.TryShowNotification();
    }

    /// <summary>
    /// prefabsPopup is indexed by the Popups value. SetParent with false keeps the prefab's local
    /// layout under the canvas, and the egg and machine are assigned only when passed.
    /// </summary>
    public GameObject CreatePopup(Popups popup, AnimalBabyBehaviour abb = null, Machine machine = null) {
        GameObject p = Instantiate(prefabsPopup[(int)popup]);
        PopupController c = p.GetComponent<PopupController>();
        c.transform.SetParent(canvas.transform, false);
        if (abb != null) {
            c.abb = abb;
        }
        if (machine != null) {
            c.machine = machine;
        }
        return c.gameObject;
    }

    /// <summary>
    /// The milk bottle is shown, after a delay, only while at least one hatched newborn exists.
    /// </summary>
    public void ActivateMilkBottleUI() {
        if (newbornsHatched.Count > 0) {
            uiMilkBottle.GetComponent<ItemMilkBottle>().ShowWithDelay();
        }
        else {
            uiMilkBottle.GetComponent<ItemMilkBottle>().Hide();
        }
    }

    #region interactions

    /// <summary>
    /// Turns the first CircleCollider2D found on each baby on or off; babies without one are
    /// skipped.
    /// </summary>
    public static void SetBabyCollidersActive(bool _value) {
        foreach (AnimalBabyBehaviour abb in instance.babyAnimals) {
            CircleCollider2D coll = abb.GetComponentInChildren<CircleCollider2D>();
            if (coll != null) {
                coll.enabled = _value;
            }
        }
    }

    /// <summary>
    /// Finds the smallest time left among showing egg timers, with skipMinutes taken off each
    /// target. For example, a target of 10:30 with 10 skip minutes, checked at 10:05, leaves 15
    /// minutes. The first showing timer always sets the value, and a notification is scheduled only
    /// if at least one timer is showing.
    /// </summary>
    private void AddHatchNotification() {
        TimeSpan soonest = default(TimeSpan);
        bool hasOneActiveTimer = false;
        int timersAmount = newborns.Count;
        for (int i = 0; i < timersAmount; i++) {
            if (newborns[i].timer.showing) {
                TimeSpan timeLeft = newborns[i].timer.targetTime.AddMinutes(-newborns[i].timer.skipMinutes) - DateTime.Now;
                if (timeLeft < soonest || hasOneActiveTimer == false) {
                    hasOneActiveTimer = true;
                    soonest = timeLeft;
                }
            }
        }
        if (hasOneActiveTimer) {
            LocalNotification.SendNotification(soonest, "Smolsies", "Egg is ready!", Color.white, true, true, true,
                    "notify_icon_small", "notif", "default");
        }
    }

    private void Update() {
        if (inGame) {
            saveTimeTimer -= Time.deltaTime;
            if (saveTimeTimer <= 0f) {
                saveTimeTimer = 1f;
                SavedData.SetString("LastTime", DateTime.Now.ToString());
            }
        }
        else {
            // The menu's play button pulses between 0.9 and 1.1 times its size, repeating about
            // every 1.57 s.
            transformPlayButton.localScale = Vector3.one * (1f + (Mathf.Sin(Time.time * 4f) * 0.1f));
        }

        // Counts the animal types from 1 to Length - 1, skipping value 0, that have no adult or
        // baby in the room.
        int count = Enum.GetNames(typeof(AnimalTypes)).Length-1;
        int needsAmount = 0;
        for (int i = 1; i <= count; i++) {
            if (!AnimalExists((AnimalTypes)i)) {
                needsAmount++;
            }
        }

        // The machine unlocks once, and is saved as unlocked, when there are at least two adults
        // and at least one type is missing. The gift then appears near x 0 at z 1.5, because the
        // custom position is zero.
        bool needsToUnlockMatchingMachine = animals.Count >= 2 && needsAmount > 0;
        if (!matchingMachineUnlocked && needsToUnlockMatchingMachine) {
            matchingMachineUnlocked = true;
            SavedData.SetInt("MatchingMachineUnlocked", 1);
            CreateGift(GiftboxType.MatchingMachine, true, Vector3.zero);
        }
        animalInteractionCountdown -= Time.deltaTime;
        // The food box is shown only while at least one adult is registered.
        uiFoodBox.gameObject.SetActive(animals.Count > 0);

        // The branches are in priority order: leaving the room, loading a mini-game, entering the
        // room, and otherwise fading in. Each waits for FadeOut to return true before acting.
        if (goBack) {
            if (FadeOut()) {
                inGame = false;
                goBack = false;
                gameStarted = false;
                GameStopped();
            }
        }
        else if (playScene > 0) {
            if (FadeOut()) {
                SceneManager.LoadScene(playScene);
                // After the first mini-game load, the tutorial is switched off and the key is
                // saved as 1, so StartGame does not enable it again.
                if (SavedData.GetInt("tutorialMode", 0) == 0) {                    
                    tutorialMode = false;
                    SavedData.SetInt("tutorialMode", 1);
                }
            }
        }
        else if (!inGame && gameStarted) {
            if (FadeOut()) {
                inGame = true;
                gameStarted = false;
                GameStarted();
            }
        }
        else {
            if (fade > 0f) {
                fade -= Time.deltaTime * 2f;
            }
            imgFade.color = new Color(0f, 0f, 0f, fade);
        }
    }

    /// <summary>
    /// Returns true at most once per interval: a successful call itself restarts the countdown, so
    /// only the first caller after it expires gets true.
    /// </summary>
    public static bool AnimalsCanInteract() {
        bool result = false;
        if (animalInteractionCountdown <= 0) {
            result = true;
            animalInteractionCountdown = timeBetweenAnimalInteraction;
        }
        return result;
    }
    /// <summary>
    /// Checks only the x position against Camera.main's visible half-width; height and depth are
    /// ignored.
    /// </summary>
    public static bool ObjIsInCameraArea(GameObject obj) {
        float orthoxWidth = Camera.main.orthographicSize * Camera.main.aspect;
        return obj.transform.position.x >= Camera.main.transform.position.x - orthoxWidth && obj.transform.position.x <= Camera.main.transform.position.x + orthoxWidth;
    }
    /// <summary>
    /// An animal heads for the ball when the ball is still interesting and within 4 units.
    /// Otherwise it picks a random x 2 units inside the room limits and a z from 0.4 to 3. The
    /// returned Vector2 carries z in its y component.
    /// </summary>
    public static Vector2 newDestinationForAnimal(AnimalBehaviour animal) {
        if (instance.ball != null && instance.ball.interestTimer > 0 && Vector3.Distance(instance.ball.transform.position, animal.transform.position) < 4f) {
            return new Vector2(instance.ball.transform.position.x, instance.ball.transform.position.z);
        }
        return new Vector2(UnityEngine.Random.Range(0f - instance.roomWidthLeft + 2, instance.roomWidthRight - 2), UnityEngine.Random.Range(0.4f, 3f));
    }

    public static Vector2 newDestinationWithClearPath(AnimalBehaviour animal) {
        Vector3 raycastOrigin = animal.transform.position;
        raycastOrigin.y += 0.6f;
        Vector2 newDestination = newDestinationForAnimal(animal);
        Vector3 raycastDirection = new Vector3(newDestination.x, 0.6f, newDestination.y);
        return newDestination;
    }

    /// <summary>
    /// The added height is 4·h·t·(1 − t): 0 at both ends and h at t = 0.5. For example, h 2 and t
    /// 0.25 add 1.5 on top of the y lerped between start and end.
    /// </summary>
    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t) {
        Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        var mid = Vector3.Lerp(start, end, t);

        return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    public static void OnAnimalRelease(AnimalBehaviour animal, DorvaraTouch _touch) {
        if (!animal.CanInteract()) {
            return;
        }

        // The animal's own collider is disabled during the point query so the drop point does not
        // hit the animal itself.
        animal.touchableCollider.enabled = false;
        GameObject collisionObj = GetCollisionObject(animal.gameObject, _touch.pos);
        animal.touchableCollider.enabled = true;

        if (collisionObj == null) {
            return;
        }

        // Pod snapping applies only to adults over an active machine. The pod is chosen by the
        // snap object's name, and a pod that is already occupied is ignored. The equip attempts
        // below still run on the same object.
        if (instance.machine != null && instance.machine.gameObject.activeSelf && collisionObj.CompareTag("MachinePod") && animal.lifeType == AnimalLifeTypes.Adult) {
            if (collisionObj.name == "pod1_snap") {
                if (!instance.machine.isPod1Ocupied()) {
                    instance.machine.putAnimalInPod1(animal);
                }
            }
            else if (collisionObj.name == "pod2_snap") {
                if (!instance.machine.isPod2Ocupied()) {
                    instance.machine.putAnimalInPod2(animal);
                }
            }
        }

        // The Collideable path is tried first; the Touchable path runs only when that one reports
        // that nothing was equipped.
        if (!TryEquipItemNew(collisionObj.GetComponent<Collideable>(), animal)) {
            TryEquipItemOld(collisionObj.GetComponent<Touchable>(), animal);
        }
    }

    /// <summary>
    /// A toy takes priority over a bed; for a bed, the animal is seated in the first empty seat,
    /// and true is returned only when something was equipped.
    /// </summary>
    private static bool TryEquipItemNew(Collideable _collidable, AnimalBehaviour _animal) {
        if (_collidable == null) return false;

        ToyBase toy = _collidable.toy;
        if (toy != null) {
            toy.EquipToy(_animal, false);
            return true;
        }

        BedBehaviour bed = _collidable.bed;
        if (bed != null) {
            for (int i = 0, len = bed.timers.Length; i < len; i++) {
                if (bed.IsSeatEmpty(i)) {
                    _animal.InitBedSeatData(i, true, false);
                    bed.BeginEquip(_animal, false);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the Collideable path, a toy and a bed on the same Touchable are both tried.
    /// </summary>
    private static void TryEquipItemOld(Touchable _touachable, AnimalBehaviour _animal) {
        if (_touachable == null) return;

        ToyBase toy = _touachable.toy;
        if (toy != null) {
            toy.EquipToy(_animal, false);
        }

        BedBehaviour bed = _touachable.bed;
        if (bed != null) {
            for (int i = 0, len = bed.timers.Length; i < len; i++) {
                if (bed.IsSeatEmpty(i)) {
                    _animal.InitBedSeatData(i, true, false);
                    bed.BeginEquip(_animal, false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the object of a 2D collider under pos, or null when there is none.
    /// </summary>
    public static GameObject GetCollisionObject(GameObject obj, Vector3 pos) {
        Collider2D col = Physics2D.OverlapPoint(pos);
        return col == null ? null : col.gameObject;
    }

    /// <summary>
    /// Treats the object's position as a screen point converted to world space through gameCamera,
    /// and uses its localScale as the box size.
    /// </summary>
    public static GameObject GetOverlapBoxObj(GameObject _obj) {
        Collider2D col = Physics2D.OverlapBox(instance.gameCamera.ScreenToWorldPoint(_obj.transform.position), _obj.transform.localScale, 0f);
        return col == null ? null : col.gameObject;
    }

    #endregion
}
