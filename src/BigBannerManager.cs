/*
 * The first Start shows the bottom banner, sets Hud.CanshowBigBanner and hides this object; each
 * later Start closes the bottom banner and calls CytarenSdk.PlayFullVideoTime.
 */
using UnityEngine;

public class BigBannerManager : MonoBehaviour
{
    // Start is called before the first frame update
    float timer;
    void Start()
    {
        if (!Hud.CanshowBigBanner)
        {
            CytarenSdk.Instance.ShowBannerBottom();
            Hud.CanshowBigBanner = true;
            gameObject.SetActive(false);
        }
        else
        {
            CytarenSdk.Instance.CloseBanner();
            CytarenSdk.PlayFullVideoTime();
        }
    }

    public void Close()
    {
        // Close is ignored until more than 2 seconds have passed since the timer began or since
        // Close last ran.
        if (timer <= 2)
        {
            return;
        }
        timer = 0;
        CytarenSdk.Instance.CloseBigNative();
        CytarenSdk.Instance.LoadBigNativeNormal();
        CytarenSdk.Instance.ShowBannerBottom();
        gameObject.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;

    }
}
