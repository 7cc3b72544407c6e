using UnityEngine;
using ClearSky;


public class BackDontShowAd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnceTimeNoAd() {
         PlayerPrefs.SetInt("onceJumpInterstitial", 1);
     }
    // Update is called once per frame
    void Update()
    {
        
    }
}
