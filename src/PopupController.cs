/*
 * Runs a single pop-up whose behaviour branches on popupType throughout. On enable it closes the
 * World's other menus and pop-ups and starts a scale-in from zero. Ad types work in two steps:
 * ButtonPress calls ShowAd to set adState to Show, and the next Update grants coins or egg time
 * and sets adState to Complete. Close grants type-specific rewards, restores the World UI and
 * destroys most pop-ups, with different handling when a postcard game or no World is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupController : MonoBehaviour
{
    public PostcardController postcardGame;
    public SpeedUpTimer speedUp;
    public Text score;
    public Text highscore;
    public Text coinsCollected;
    public Spine.Unity.SkeletonGraphic skeleton;

    public float smoothTime = 0.2f;
    public int watchAdCoinReward = 50;
    public int bonusCoinsReward = 10; 
    public bool animateIn = true;

    /// <summary>
    /// Current scale for the scale-in animation; velocity carries the SmoothDamp state between
    /// frames.
    /// </summary>
    float scale = 0;
    float velocity;

    public AnimalBabyBehaviour abb;
    public Machine machine;
    public Text priceText;

    public bool clickAnywhere = false;
    public Popups popupType;
    AnimalTypes skin;
     
    /// <summary>
    /// Tracks the ad flow: None on enable, Show after ShowAd, Complete once the reward has been
    /// granted.
    /// </summary>
    AdState adState;
    bool multiPopUp;

    // Use this for initialization
    void OnEnable()
    {
        // Clearing the ad state on every enable stops a reward from carrying over into the next
        // opening.
        adState = AdState.None;
        if (animateIn)
        {
            this.transform.localScale = Vector3.one * scale;
        }

        // Without a World instance, for example inside the postcard game, all World menu handling
        // is skipped.
        if (World.instance != null)
        {
            World.instance.DeactivateNoDecorateGroup();

            World.instance.popupActive = true;

            // Every other kind of pop-up or menu is closed, so only this type stays open.
            if (popupType != Popups.Shop)
            {
                World.instance.ShopClose();
            }
            if (popupType != Popups.Games)
            {
                World.instance.uiGamesList.SetActive(false);
            }
            if (popupType != Popups.WatchAdGetCoins)
            {
                if (World.instance.watchAdGetCoinsPopup != null)
                {
                    World.instance.watchAdGetCoinsPopup.Close();
                }
            }
            if (popupType != Popups.AdSkipEggHatching)
            {
                if (World.instance.watchAdToSpeedupPopup != null)
                {
                    World.instance.watchAdToSpeedupPopup.Close();
                }
            }
        }

        switch (popupType)
        {
            case Popups.BonusCoins:
                // The bonus amount is written into the Text on the first child of the first child,
                // so the prefab hierarchy must keep that layout.
                this.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = bonusCoinsReward.ToString();
                break;
        }

        // The scale goes back to 0 so each opening grows from nothing instead of from the last
        // size.
        if (animateIn) { ResetScale(); }
    }

    public virtual void InitPopupData(RewardData _data)
    {
        // Only the Text fields that are assigned are filled.
        if (score != null) { score.text = _data.score.ToString(); }
        if (highscore != null) { highscore.text = _data.highscore.ToString(); }
        if (coinsCollected != null) { coinsCollected.text = _data.coinsCollected.ToString(); }
    }

    public void ShowAd(string _adLocation)
    {
        // Only records the request; Update grants the reward on the next frame.
        adState = AdState.Show;
    }

    public void RewardCoins()
    {
        // The postcard game uses the pop-up position directly, while the World coin bar converts
        // it from screen space through the game camera.
        if (postcardGame != null)
        {
            postcardGame.coinsBar.AddCoins(watchAdCoinReward, transform.position);
        }
        else
        {
            World.coinsBar.AddCoins(watchAdCoinReward, World.instance.gameCamera.ScreenToWorldPoint(this.transform.position));
        }
        Close();
    }

    public void ResetScale()
    {
        scale = 0;
        this.transform.localScale = Vector3.one * scale;
    }

    // Update is called once per frame
    void Update()
    {
        if (animateIn)
        {
            // SmoothDamp moves the scale toward 1 each frame, e.g. from 0 to near full size over
            // roughly smoothTime (0.2 s).
            scale = Mathf.SmoothDamp(scale, 1, ref velocity, smoothTime);
            this.transform.localScale = Vector3.one * scale;
        }

        if (clickAnywhere)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Close();
            }
        }

        switch (popupType)
        {
            case Popups.AdSkipEggHatching:
                // Moving to Complete right away makes the egg skip happen once per opening.
                if (adState == AdState.Show)
                {
                    adState = AdState.Complete;
                    AnalyticsWrapper.TrackEventOnce("WatchedAdToSpeedUpEgg", "Watched Ad To Speed Up Egg");
                    SkipEggHatchTimer();
                }
                break;

            case Popups.WatchAdGetCoins:
                if (adState == AdState.Show)
                {
                    RewardCoins();
                    // This still runs after RewardCoins closes the pop-up, because Destroy takes
                    // effect only at the end of the frame.
                    adState = AdState.Complete;
                    AnalyticsWrapper.TrackEventOnce("WatchedAdToGetCoins", "Watched Ad To Get Coins");
                }
                break;
        }
    }

    private void SkipEggHatchTimer()
    {
        if (abb != null)
        {
            // Adds two hours to the egg timer, e.g. 30 skip minutes become 150, and saves the
            // total under a key built from the animal id.
            abb.timer.skipMinutes += 120;
            CalneNor.SavedData.SetInt("EggSkipMinutes" + abb.animalData.id, abb.timer.skipMinutes);
        }
        Close();
    }

    public void ButtonPress()
    {
        // All the work happens inside the callback passed to PlayVideo, so nothing changes unless
        // that callback runs.
        CytarenSdk.PlayVideo(() =>
            {
            SoundController.instance.PlaySound(Sounds.ButtonClick);
            switch (popupType)
                {
                    case Popups.AdSkipEggHatching:
                        ShowAd("purchase_time_limit");
                        // The return skips the shared tail below, because the ad reward path
                        // closes the pop-up later from Update.
                        return;
            
                    case Popups.AdToSkipMatching:
                        if (machine != null)
                        {
                            // Moves the machine's finish time 15 minutes earlier.
                            machine.timer.targetTime = machine.timer.targetTime.AddMinutes(-15);
                        }
                        break;
            
                    case Popups.BonusCoins:
                        // After Close grants the bonus, the break still runs the shared tail
                        // below.
                        Close();
            
            
                        break;
            
                    case Popups.WatchAdGetCoins:
                        ShowAd("movie_theater");
                        return;
            
                    case Popups.PrivacyPolicy:
                        Close();
                        return;
                }
            
                // Cases that break end here: the jumper is told to go back and the pop-up is
                // destroyed.
                if (JumperController.instance != null)
                {
                    JumperController.instance.goBack = true;
                }
                Destroy(this.gameObject);
            });
    }

    public void SetAnimalBaby(AnimalBabyBehaviour _egg)
    {
        abb = _egg;
        // speedUp must be assigned, because its timer display is bound to the egg's timer here.
        speedUp.Init(abb.timer);
    }

    public void Close()
    {
        SoundController.instance.PlaySound(Sounds.ButtonClick);

        if (World.instance != null)
        {
            // The popupActive flag is cleared only when multiPopUp is false, but the no-decorate
            // group is reactivated in both cases.
            if (!multiPopUp)
            {
                World.instance.ActivateNoDecorateGroup();
                World.instance.popupActive = false;
            }
        }

        if (World.instance != null)
        {
            World.instance.ActivateNoDecorateGroup();
        }

        switch (popupType)
        {
            case Popups.BonusCoins:
                // Reward player with X coins
                if (World.instance != null)
                {
                    World.coinsBar.AddCoins(bonusCoinsReward, World.instance.gameCamera.ScreenToWorldPoint(this.transform.position));

                    // If this is the first time player collects bonus coins.
                    if (CalneNor.SavedData.GetInt("FirstBonusCoins", 0) == 0)
                    {
                        CalneNor.SavedData.SetInt("FirstBonusCoins", 1);
                    }
                }
                break;

            case Popups.WatchAdGetCoins:
                if (postcardGame != null)
                {
                    // The postcard game handles closing its own ad pop-up, and the return skips
                    // goBack and Destroy.
                    postcardGame.CloseWatchAddPopUp();
                    return;
                }
                break;

            case Popups.Shop:
                World.instance.ShopClose();
                break;

            case Popups.Games:
                World.instance.GamesClose();
                break;

            case Popups.PrivacyPolicy:
                // The privacy policy pop-up is only hidden, so the same object can be shown again.
                gameObject.SetActive(false);
                break;
        }
        
        if (JumperController.instance != null)
        {
            JumperController.instance.goBack = true;
        }

        // Shop, Games and PrivacyPolicy pop-ups are kept; other types are destroyed unless they
        // belong to a postcard game.
        if (popupType != Popups.Shop && popupType != Popups.Games
            && popupType != Popups.PrivacyPolicy)
        {
            if (postcardGame == null)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
