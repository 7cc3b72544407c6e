/*
 * On start, loads a large native ad through CytarenSdk and clears the
 * CanShowInterstitialInGameScene flag. Then, on the first frame after more than two seconds, it
 * shows the bottom banner.
 */
using ClearSky;
using UnityEngine;

public class LoadBanner : MonoBehaviour
{
    float timer;
    private bool Canshow = true;
    void Start()
    {
       
        CytarenSdk.Instance.LoadBigNativeNormal();
        PlayerPrefs.SetInt("CanShowInterstitialInGameScene", 0);
    }

    void ShowBanner()
    {
        CytarenSdk.Instance.ShowBannerBottom();
    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;
        if (timer > 2  && Canshow)
        {
            // Cleared first so the banner is requested only once.
            Canshow = false;
            CytarenSdk.Instance.ShowBannerBottom();
           
        }
 
    }
 }
