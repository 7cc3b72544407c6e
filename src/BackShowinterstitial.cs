using UnityEngine;
using ClearSky;


public class BackShowinterstitial : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //判断是否在闯关场景中延时加载广告
        if (PlayerPrefs.GetInt("CanShowInterstitialInGameScene", 0) == 1)
        {
            if (PlayerPrefs.GetInt("onceJumpInterstitial", 0) == 0)
            {
                Debug.LogError("MIniGameOver CanShowInterstitialInGameScene");
                PlayerPrefs.SetInt("onceJumpInterstitial", 0);
            }
            else {
                PlayerPrefs.SetInt("onceJumpInterstitial", 0);
            }
        }
        //设置广告，以便以后在闯关广告中使用
         PlayerPrefs.SetInt("CanShowInterstitialInGameScene", 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
