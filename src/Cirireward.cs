/*
 * Daily-gated coin reward panel. On the first launch it saves the day of year; while today matches
 * that day the claim button is disabled, otherwise it is enabled and the ad image is shown.
 * Claiming plays a video through CytarenSdk.
 */
using System;
using UnityEngine;
using ClearSky;


public class Cirireward : MonoBehaviour
{
    public GameObject openciribtn;
    public UnityEngine.UI.Button cliamBtn;
    public UnityEngine.UI.Text claimtxt;
    public GameObject adImage;
    void Start()
    {
        if (adImage)
        {
            adImage.SetActive(false);
        }


        if (PlayerPrefs.GetInt("firstLoad",0) == 0)
        {
            PlayerPrefs.SetInt("firestday", System.DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("firstLoad", 1);
        }



        if (PlayerPrefs.GetInt("firestday") == System.DateTime.Now.DayOfYear)
        {
            cliamBtn.interactable = false;
            claimtxt.text = "明日可领";
        }
        else
        {
            cliamBtn.interactable = true;
            claimtxt.text = "免费领取";
            if (adImage)
            {
                adImage.SetActive(true);
            }
        }
    }

    public void OnClaim()
    {
        // Everything in the callback happens only after the video. It adds 1000 coins at this
        // panel's position converted through the game camera and saves HaveGetCiri so Ciribtn
        // hides on later starts.
        CytarenSdk.PlayVideo( () =>
        {
         World.coinsBar.AddCoins(1000, World.instance.gameCamera.ScreenToWorldPoint(transform.position));
        PlayerPrefs.SetInt("HaveGetCiri", 1);
        openciribtn.SetActive(false);
        gameObject.SetActive(false);
        return;
        } );
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
