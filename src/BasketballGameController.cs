/*
 * Runs one basketball round as a state machine driven by Update. Start loads coins, picks skins
 * and sets up trophy progress, then the game waits in Init until every animal is Ready. BeginIntro
 * walks the animals to their waiting spots, and InitLevel reads levelData[currentLevel] to pick
 * the basket, its reward and the frame height. LevelTransition slides the basket and then the
 * frame, Gameplay oscillates one of them on moving levels, and Win, Lose or Exit stop play behind
 * a popup. Saved data holds coins, highscore and trophy flags, and the static instance lets other
 * components reach this controller.
 */
using System.Collections.Generic;
using CalneNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BasketballGameController : MonoBehaviour
{
    public Transform             leftWall;
    public Transform             rightWall;
    public BasketballProgress    progress;
    public Image                 imgFade;

    public GameObject                       coinHitFX;
    public GameObject                       cannonShotFX;

    public PopupController                  popupWin;
    public PopupController                  popupLose;
    public PopupController                  popupWatchAd;

    public GameObject                       basketLarge;
    public GameObject                       basketMedium;
    public GameObject                       basketSmall;

    public GameObject                       basketFrame;
    public GameObject                       activeBasket;

    /// <summary>
    /// Begin and end positions feed the two LevelTransition lerps; the active basket and frame
    /// pairs are rewritten for each level by SetBasketSize and SetBasketPosition.
    /// </summary>
    private Vector3                         basketLargeBeginPos;
    private Vector3                         basketMediumBeginPos;
    private Vector3                         basketSmallBeginPos;
    private Vector3                         basketFrameBeginPos;
    private Vector3                         activeBasketBeginPos;
    private Vector3                         basketFrameEndPos;
    private Vector3                         activeBasketEndPos;

    public BasketballCannon                 cannon;
    public BasketballReward                 reward;
    public CoinsBar                         coinsBar;
    public GameObject                       prefabCoin;
    public Canvas                           canvas;

    public BasketballGameState              state;
    public int                              currentLevel;
    public int                              endlessLevelCount;

    public List<BasketballAnimal>           animals;
    public List<Transform>                  waitingSpots;

    public static BasketballGameController  instance;

    public LevelData[]                      levelData;

    public List<BasketballAnimal>           gamePlayAnimals;
    public List<AnimalTypes>                skinNames;

        /// <summary>
        /// SetBasketAnimation copies slowSpeed or fastSpeed into speed; amplitude bounds the
        /// oscillation travel, 1.6 units vertically and 1.5 times that, 2.4, horizontally.
        /// </summary>
        float                               slowSpeed = 2f;
        float                               fastSpeed = 4f;
        float                               amplitude = 1.6f;
        float                               speed;
        /// <summary>
        /// Duration in seconds of each LevelTransition phase: first the sideways basket slide, then
        /// the frame move.
        /// </summary>
        float                               levelTransitionTime = 0.8f;
        float                               levelTransitionTimer;

        Vector3                             vel;

        float                               posXTimer;
        float                               posYTimer;

        float                               lerpTimer;
        /// <summary>
        /// Coin total when the run began, so CreateRewardData can report only the coins gained
        /// since then.
        /// </summary>
        int                                 initialCoinValue;

        /// <summary>
        /// Alpha of the black overlay, grown by Time.deltaTime each FadeOut call.
        /// </summary>
        float                               fade;

        /// <summary>
        /// Set by LoadHome; once true, Restart is ignored and Update starts fading out and leaving
        /// the scene whenever the state is Win, Lose or Exit.
        /// </summary>
        bool                                goBack;

    public int[]                            trophieLevels;

        bool                                showingAd;
    public  bool                            endlessMode;

    public  List<AnimalTypes>               availableSkins;


        void Start ()
        {
            endlessMode = false;

            showingAd = false;

            // Half the visible width of an orthographic camera is orthographicSize times aspect;
            // the walls sit 2 units past each edge, so size 5 with aspect 0.5 puts them at x =
            // -4.5 and 4.5.
            float movementLimitX = Camera.main.orthographicSize * Camera.main.aspect;

            leftWall.position = new Vector3 (-2 - movementLimitX, this.leftWall.position.y, leftWall.position.z);
            rightWall.position = new Vector3 (movementLimitX + 2, this.leftWall.position.y, this.leftWall.position.z);

            ChangeSoundtrack ();

            availableSkins = new List<AnimalTypes> ();
            // The list is seeded with hamster, so the first gameplay animal always gets that skin
            // once SetRandomSkins runs.
            skinNames = new List<AnimalTypes> ();
            skinNames.Add (AnimalTypes.hamster);
            instance = this;
            state = BasketballGameState.Init;
            initialCoinValue = coinsBar.value = SavedData.GetInt ("Coins");
            coinsBar.text.text = coinsBar.value.ToString ();

            basketLargeBeginPos = basketLarge.transform.localPosition;
            basketMediumBeginPos = basketMedium.transform.localPosition;
            basketSmallBeginPos = basketSmall.transform.localPosition;
            basketFrameBeginPos = basketFrame.transform.localPosition;

            // Must follow the creation and seeding of skinNames above, since it ends by topping
            // that list up to three entries.
            GetAvailiableSkins ();
            InitGameAnimals ();
            // InitTrophy reads BasketballGameController.instance, so it has to run after instance
            // is assigned; when every trophy is already earned it clears isActive, which turns on
            // endless mode here.
            progress.InitTrophy();
            if (!progress.isActive)
            {
                endlessMode = true;
            }
        }

        public void ChangeSoundtrack ()
        {
            MusicController.instance.PlayBasketballSoundtrack ();
        }

        /// <summary>
        /// The popup is offered only while the saved unlock-all purchase flag is 0; a false return
        /// tells GameLose to go straight to GameLost.
        /// </summary>
        public bool ShowWatchAdPopUp ()
        {
            bool ret = false;
                
            if (SavedData.GetInt (Purchaser.PRODUCT_UNLOCK_ALL) == 0)
            {
                popupWatchAd.gameObject.SetActive (true);
                ret = true;
            }
            return ret;
        }

        public void ShowAd ()
        {
            // Inside the callback handed to PlayVideo the state becomes WatchAdToContinue, whose
            // Update case calls PartialRestart once AdServices reports the ad closed or failed to
            // show.
            CytarenSdk.PlayVideo (() =>
                {
                    state = BasketballGameState.WatchAdToContinue;
                    AdServices.ShowAd ("purchase_live");
                    PlayerPrefs.SetInt ("onceJumpInterstitial", 1);
                });
        }

        public void UserCancelWatchAdPopUp ()
        {
            HideWatchAdPopUp ();
            GameLost ();
        }

        public void HideWatchAdPopUp ()
        {
            popupWatchAd.gameObject.SetActive (false);
        }

        /// <summary>
        /// Brings every animal back without resetting currentLevel, coins or trophy progress, so
        /// play resumes at the level that was lost.
        /// </summary>
        public void PartialRestart ()
        {
            HideWatchAdPopUp ();
            
            InitGameAnimals ();
            BeginIntro ();
        }

        public void Restart ()
        {
            // Ignored once leaving the scene has been requested, so a late button press cannot
            // restart a round that is fading out.
            if (!goBack)
            {
                SoundController.instance.PlaySound (Sounds.ButtonClick);
                AdServices.ShowAd("forced");
                if (popupWin != null)
                {
                    popupWin.gameObject.SetActive (false);
                }
                if (popupLose != null)
                {
                    popupLose.gameObject.SetActive (false);
                }
                if (popupWatchAd != null)
                {
                    popupWatchAd.gameObject.SetActive (false);
                }

                currentLevel = 0;
                endlessLevelCount = 0;

                // Coins earned in earlier runs stay in the bar but no longer count toward the next
                // coinsCollected.
                initialCoinValue = coinsBar.value;

                progress.Restart ();
                InitGameAnimals ();
                BeginIntro ();
            }
        }

        void InitGameAnimals ()
        {
            // The first animal gets layer index 3, the second 2, and so on down the list.
            int layerIndex = 3;
            // A fresh copy of animals, so the removals in MountNextAnimal never shrink the animals
            // list itself.
            gamePlayAnimals = new List<BasketballAnimal> ();

            foreach (BasketballAnimal animal in animals)
            {
                gamePlayAnimals.Add (animal);
                animal.InitOffSreenPosition (layerIndex);
                layerIndex--;
            }
        }

        void SetRandomSkins ()
        {
            int i = 0;

            // Leaves the skins unchanged when there are fewer names than animals, because animal i
            // takes skinNames[i].
            if (skinNames.Count < gamePlayAnimals.Count)
            {
                return;
            }

            foreach (BasketballAnimal animal in gamePlayAnimals)
            {
                animal.skeleton.skeleton.SetSkin (skinNames [i].ToString ());
                animal.skeleton.skeleton.SetToSetupPose ();
                i++;
            }
        }

        void GetAvailiableSkins ()
        {
            // Casts each index from 0 to count - 1 to AnimalTypes; a skin is available when its
            // saved value is 3, and a missing key reads as -1.
            int count = System.Enum.GetNames(typeof(AnimalTypes)).Length;
            for(var i = 0; i < count; ++i)
            {
                if(SavedData.GetInt (((AnimalTypes) i).ToString (), -1) == 3)
                {
                    availableSkins.Add ((AnimalTypes) i);
                }
                
            }
           
            PickRandomSkins ();
        }

        /// <summary>
        /// Calls itself until skinNames holds three names. With fewer than two available skins it
        /// pads with cat, giving hamster, cat, cat. Otherwise a random available skin is added when
        /// it is new, or when every available skin is already listed, which then allows repeats.
        /// Example: available {dog, hamster} with skinNames {hamster}: drawing hamster is rejected
        /// until dog is added, after which any draw is accepted.
        /// </summary>
        void PickRandomSkins ()
        {
            if (skinNames.Count == 3)
            {
                return;
            }

            if (availableSkins.Count < 2)
            {
                skinNames.Add (AnimalTypes.cat);
                PickRandomSkins ();
                return;
            }
            int index = UnityEngine.Random.Range (0, availableSkins.Count);
            AnimalTypes animalType = availableSkins [index];

            if (!skinNames.Contains (animalType) || availableSkins.TrueForAll (skinNames.Contains))
            {
                skinNames.Add (animalType);
            }

            PickRandomSkins ();
        }

        public void ExitGame ()
        {
            // Exit is set first because LoadHome only sets goBack, and Update acts on goBack only
            // in the Win, Lose or Exit states.
            state = BasketballGameState.Exit;

            LoadHome ();
        }

        public void LoadHome ()
        {
            goBack = true;
            SoundController.instance.PlaySound (Sounds.ButtonClick);
        }

        void BeginIntro ()
        {
            int i = 0;
            // Needs at least as many waitingSpots as gameplay animals, since animal i walks to
            // spot i.
            foreach (BasketballAnimal animal in gamePlayAnimals)
            {
                animal.SetTarget (waitingSpots [i]);
                animal.GoToTarget (1.0f);

                i++;

                // Turns off collisions between this animal and every animal in the full list so
                // the walking animals do not push one another.
                for (int j = 0; j < animals.Count; j++)
                {
                    Physics.IgnoreCollision (animal.myCollider, animals [j].myCollider);
                }
            }

            // InitLevel below usually replaces Intro with LevelTransition, Win or Lose within this
            // same call, so the Intro case in Update waits on the cannon only when InitLevel
            // leaves the state unchanged.
            state = BasketballGameState.Intro;
            InitLevel ();
        }

        public void CheckGameState ()
        {
            // Never acts once Win, Lose or Exit is reached, so the end popups are not raised a
            // second time.
            if (state != BasketballGameState.Win && state != BasketballGameState.Lose && state != BasketballGameState.Exit)
            {
                if (currentLevel >= levelData.Length)
                {
                    GameComplete ();
                }
                else if (gamePlayAnimals.Count == 0)
                {
                    GameLose ();
                }
            }
        }

        /// <summary>
        /// In story mode, reaching a level listed in trophieLevels whose trophy is not yet owned
        /// marks it owned, asks the menu to scroll to it, and advances the saved trophy index,
        /// capped at trophieLevels.Length. Example: trophieLevels {5, 10} with nothing owned;
        /// arriving at level 5 saves trophie5owned = 1 and moves trophieLevel from 0 to 1. Only the
        /// first match is handled.
        /// </summary>
        private bool TryGiveTrophy()
        {
            bool ret = false;
            if (endlessMode)
            {
                return ret;
            }
            foreach (int trophieLevel in trophieLevels)
            {
                bool trophieOwned = SavedData.GetInt ("trophie" + trophieLevel + "owned") == 1;
                if (currentLevel == trophieLevel && !trophieOwned)
                {
                    SavedData.SetInt ("trophie" + trophieLevel + "owned", 1);
                    SavedData.SetInt ("scrollToTrophy", 1);
                    int trophyIndex = SavedData.GetInt ("trophieLevel");
                    if (trophyIndex < trophieLevels.Length)
                    {
                        trophyIndex++;
                        SavedData.SetInt ("trophieLevel", trophyIndex);
                    }
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        public void InitLevel ()
        {
            if (state != BasketballGameState.Win && state != BasketballGameState.Lose && state != BasketballGameState.Exit)
            {
                // The trophy check comes first, so reaching a trophy level ends the run as a win
                // even when more levels follow.
                if (TryGiveTrophy ())
                {
                    GameComplete ();
                    return;
                }

                // Checked before SetBasketSize indexes levelData, which would otherwise go out of
                // range after the last level.
                if (currentLevel >= levelData.Length)
                {
                    GameComplete ();
                    return;
                }
                if (gamePlayAnimals.Count == 0)
                {
                    GameLose ();
                    return;
                }

                // Must come before SetReward, since it points this.reward at the reward child of
                // the newly chosen basket.
                SetBasketSize ();

                SetReward ();

                SetBasketPosition ();

                // Only the frame timer is reset here; SetBasketSize already chose posXTimer.
                levelTransitionTimer = 0.0f;
                posYTimer = 0;
                state = BasketballGameState.LevelTransition;

            }
        }

        void SetBasketSize ()
        {
            basketLarge.SetActive (false);
            basketMedium.SetActive (false);
            basketSmall.SetActive (false);

            bool firstTime = false;
            // The previous basket's position becomes the start point, so the new basket appears
            // where the old one stood and slides from there.
            if (activeBasket != null)
            {
                activeBasketBeginPos = activeBasket.transform.localPosition;
            }
            else
            {
                firstTime = true;
            }

            switch (levelData [currentLevel].basketSize)
            {
            case BasketSize.Large:
                basketLarge.SetActive (true);
                activeBasket = basketLarge;
                this.reward = basketLarge.transform.GetChild (0).GetComponent <BasketballReward> ();

                break;
            case BasketSize.Medium:
                basketMedium.SetActive (true);
                activeBasket = basketMedium;
                this.reward = basketMedium.transform.GetChild (0).GetComponent <BasketballReward> ();

                break;
            case BasketSize.Small:
                basketSmall.SetActive (true);
                activeBasket = basketSmall;
                this.reward = basketSmall.transform.GetChild (0).GetComponent <BasketballReward> ();

                break;
            }

            // A random sideways offset of 2 to 4 units applies only to static or vertical levels;
            // horizontal levels keep x at 0 because their oscillation starts from
            // activeBasketEndPos.x.
            float range = Random.Range (2f, 4f);
            if (levelData [currentLevel].basketMovement != BasketMovement.None && levelData [currentLevel].basketMovement != BasketMovement.VerticalSlow && levelData [currentLevel].basketMovement != BasketMovement.VerticalFast)
            {
                range = 0;
            }
            if (firstTime)
            {
                activeBasketBeginPos = activeBasket.transform.localPosition;
                range = 0;
            }
            else
            {
                activeBasket.transform.localPosition = activeBasketBeginPos;
            }
            activeBasketEndPos = new Vector3 (-range, activeBasketBeginPos.y, activeBasketBeginPos.z);
            // When there is nowhere to slide, posXTimer starts full so LevelTransition skips
            // straight to the frame move; otherwise, for example, a basket at x = 0 with range 3
            // slides to x = -3.
            if (activeBasketBeginPos == activeBasketEndPos)
            {
                posXTimer = levelTransitionTime;
            }
            else
            {
                posXTimer = 0;
            }
        }

        void SetBasketAnimation ()
        {
            switch (levelData [currentLevel].basketMovement)
            {
            case BasketMovement.None:
                speed = 0;
                break;
            case BasketMovement.VerticalSlow:
                speed = slowSpeed;
                break;
            case BasketMovement.VerticalFast:
                speed = fastSpeed;
                break;
            case BasketMovement.HorizontalSlow:
                speed = slowSpeed;
                break;
            case BasketMovement.HorizontalFast:
                speed = fastSpeed;
                break;
            }
            // Restarting the timer makes the ping-pong value 0 at first, which is exactly the lerp
            // start used in Gameplay, so the basket does not jump when movement begins.
            lerpTimer = 0;
        }

        // choose the reward based on the level
        public void SetReward ()
        {
            reward.InitReward (levelData [currentLevel]);

            reward.Show ();
        }

        // choose the position based on the level 
        public void SetBasketPosition ()
        {
            // The frame starts from wherever it stands now and moves to y = 0, -1 or -2 for Top,
            // Middle or Bottom.
            basketFrameBeginPos = basketFrame.transform.localPosition;
            switch (levelData [currentLevel].basketPosition)
            {
            case BasketPosition.Top:
                basketFrameEndPos = new Vector3 (0, 0, 0);
                break;
            case BasketPosition.Middle:
                basketFrameEndPos = new Vector3 (0, -1.0f, 0);
                break;
            case BasketPosition.Bottom:
                basketFrameEndPos = new Vector3 (0, -2.0f, 0);
                break;
            }
        }

        void BeginGameplay ()
        {
            
            state = BasketballGameState.Gameplay;
        }

        void GameComplete ()
        {
            // CreateRewardData also saves a new highscore, so it runs before the popup is shown.
            popupWin.InitPopupData (CreateRewardData ());
            popupWin.gameObject.SetActive (true);
            SoundController.instance.PlaySound (Sounds.BasketBallWin);
            state = BasketballGameState.Win;
        }

        void GameLose ()
        {
            // In endless mode, beating the saved highscore turns the loss into a win popup.
            if (endlessMode)
            {
                int highscore = SavedData.GetInt ("BasketballHighscore", 0);
                if (endlessLevelCount > highscore)
                {
                    GameComplete ();
                    return;
                }

            }

            bool watchAdToContinue = ShowWatchAdPopUp ();
            if (!watchAdToContinue)
            {
                GameLost ();
            }

        }

        public void GameLost ()
        {
            popupLose.InitPopupData (CreateRewardData ());
            popupLose.gameObject.SetActive (true);
            SoundController.instance.PlaySound (Sounds.JumperFallDown);
            state = BasketballGameState.Lose;
        }

        RewardData CreateRewardData ()
        {
            RewardData data = new RewardData ();
            int highscore = SavedData.GetInt ("BasketballHighscore", 0);
            // The score is currentLevel in story mode and endlessLevelCount in endless mode.
            int levelFinished = currentLevel;

            if (endlessMode)
            {
                levelFinished = endlessLevelCount;
            }

            if (levelFinished > highscore)
            {
                SavedData.SetInt ("BasketballHighscore", levelFinished);
                highscore = levelFinished;
            }

            data.score = levelFinished;
            data.highscore = highscore;
            data.coinsCollected = coinsBar.value - initialCoinValue;
            // Chooses one of the round's skins at random for the popup.
            data.skinName = skinNames [Random.Range (0, skinNames.Count)];

            return data;
        }

        public void DebugClearData ()
        {
            SavedData.SetInt ("BasketballHighscore", 0);
            SavedData.SetInt ("trophieLevel", 0);
            SavedData.SetInt ("AllTrophiesCollected", 0);
            foreach (int trophieLevel in trophieLevels)
            {
                SavedData.SetInt ("trophie" + trophieLevel + "owned", 0);
            }
        }

        public void MountNextAnimal ()
        {
            // Remove animal from list so we don't need to lerp it
            for (int i = gamePlayAnimals.Count - 1; i >= 0; i--)
            {
                if (gamePlayAnimals [i].state == BasketballAnimalState.RemoveFromScreen)
                {
                    gamePlayAnimals.Remove (gamePlayAnimals [i]);
                }
            }

            // Lerp animals to positions
            for (int i = 0; i < gamePlayAnimals.Count; i++)
            {
                gamePlayAnimals [i].SetTarget (waitingSpots [i]);
                gamePlayAnimals [i].GoToTarget (1.0f);
            }

        }

        bool FadeOut ()
        {
            // With alpha growing by frame time, the overlay turns fully black after about one
            // second, and this keeps returning true from then on.
            fade += Time.deltaTime;
            imgFade.color = new Color (0.0f, 0.0f, 0.0f, fade);

            if (fade >= 1.0f)
            {
                return true;
            }
            return false;
        }

        public void IncreaseLevel ()
        {
            if (endlessMode)
            {
                // The integer Random.Range excludes levelData.Length, so the random level is
                // always a valid index; endlessLevelCount is what gets scored.
                currentLevel = Random.Range (0, levelData.Length);
                endlessLevelCount++;
            }
            else
            {
                // Past the last level, the next InitLevel shows the win popup instead of indexing
                // levelData.
                currentLevel += 1;
            }
        }

        void Update ()
        {
            if (state == BasketballGameState.Win || state == BasketballGameState.Lose || state == BasketballGameState.Exit)
            {
                // After the fade reaches full black, a forced ad is requested; if none is shown
                // the scene loads at once, otherwise later frames wait for AdServices to report
                // the ad closed or failed before loading.
                if (goBack)
                {
                    if (showingAd)
                    {
                        if (AdServices.state == AdEventType.FAILED_TO_SHOW || AdServices.state == AdEventType.CLOSED)
                        {
                            showingAd = false;
                            SceneManager.LoadScene (1);
                            return;
                        }
                    }
                    // The !showingAd test stops a new ad from being requested every frame while
                    // FadeOut keeps returning true.
                    if (FadeOut () && !showingAd)
                    {
                        
                        showingAd = AdServices.ShowAd ("forced");
                        if (!this.showingAd)
                        {
                            SceneManager.LoadScene (1);
                        }
                    }
                }
            }

            switch (state)
            {
            case BasketballGameState.Init:
                // An empty gameplay list leaves gotReady true, so the intro begins at once.
                bool gotReady = true;
                foreach (BasketballAnimal animal in gamePlayAnimals)
                {
                    if (animal.state != BasketballAnimalState.Ready)
                    {
                        gotReady = false;
                    }
                }
                if (gotReady)
                {
                    SetRandomSkins ();
                    BeginIntro ();
                }
                break;
            
            case BasketballGameState.Intro:
                if (cannon.state == ToyState.Equipped)
                {
                    BeginGameplay ();
                }
                break;
            
            case BasketballGameState.LevelTransition:
                posXTimer += Time.deltaTime;
                // Lerping from the current position by posXTimer / 0.8 eases the basket out and
                // lands it exactly on the end point when the timer reaches levelTransitionTime.
                activeBasket.transform.localPosition = Vector3.Lerp (activeBasket.transform.localPosition, activeBasketEndPos, posXTimer / levelTransitionTime);
                if (posXTimer >= levelTransitionTime)
                {
                    // The frame waits until the basket slide has finished, then moves linearly
                    // from its begin to its end position.
                    posYTimer += Time.deltaTime;
                    basketFrame.transform.localPosition = Vector3.Lerp (basketFrameBeginPos, basketFrameEndPos, posYTimer / levelTransitionTime);

                    if (posYTimer >= levelTransitionTime)
                    {
                        SetBasketAnimation ();
                        BeginGameplay ();
                    }
                }

                break;

            case BasketballGameState.Gameplay:
                if (currentLevel < levelData.Length)
                {
                    if (levelData [currentLevel].basketMovement != BasketMovement.None)
                    {
                        Vector3 aimPos = new Vector3 (0, 0, 0);
                        // PingPong bounces between 0 and 1, so one pass takes 2 / speed seconds: 1
                        // second for slow, 0.5 seconds for fast.
                        lerpTimer += Time.deltaTime * speed / 2;
                        float lerpPingPong = Mathf.PingPong (lerpTimer, 1);

                        if (levelData [currentLevel].basketMovement == BasketMovement.VerticalSlow || levelData [currentLevel].basketMovement == BasketMovement.VerticalFast)
                        {
                            float yValue = Mathf.Sin (Time.time * speed) * amplitude;
                            // The frame swings between its resting height and 1.6 units below it;
                            // for Middle, y runs from -1 to -2.6.
                            yValue = Mathf.Lerp (basketFrameEndPos.y, basketFrameEndPos.y - amplitude, lerpPingPong);

                            aimPos = new Vector3 (0, yValue, 0);
                            basketFrame.transform.localPosition = aimPos;
                            
                        }

                        if (levelData [currentLevel].basketMovement == BasketMovement.HorizontalSlow || levelData [currentLevel].basketMovement == BasketMovement.HorizontalFast)
                        {
                            float xValue = Mathf.Sin (Time.time * (speed / 1.5f)) * (amplitude * 1.5f);
                            // The basket swings from activeBasketEndPos.x, 0 on horizontal levels,
                            // to 2.4 units left of it, keeping its height.
                            xValue = Mathf.Lerp (activeBasketEndPos.x, activeBasketEndPos.x - (amplitude * 1.5f), lerpPingPong);
                            aimPos = new Vector3 (xValue, activeBasket.transform.localPosition.y, 0);
                            activeBasket.transform.localPosition = aimPos;
                        }
                    }
                }
                break;

            case BasketballGameState.WatchAdToContinue:
                if (AdServices.state == AdEventType.FAILED_TO_SHOW || AdServices.state == AdEventType.CLOSED)
                {
                    PartialRestart ();
                }
                break;

            case BasketballGameState.Win:
                break;
            
            case BasketballGameState.Lose:
                break;
            
            case BasketballGameState.Exit:
                break;
            }

        }
}
