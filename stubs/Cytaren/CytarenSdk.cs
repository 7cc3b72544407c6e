// Stand-in for the republisher's ad layer entry point: rewarded videos call back on a later frame; banners and natives do nothing.
using System;
using UnityEngine;

public class CytarenSdk
{
    /// <summary>
    /// Frames a rewarded "video" plays before its callback runs.
    /// </summary>
    public const int VideoFrames = 30;

    /// <summary>
    /// While set, the player declines every video: PlayVideo never calls back.
    /// </summary>
    public static bool Declines;

    static CytarenSdk instance;

    CytarenSdk()
    {
    }

    public static CytarenSdk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CytarenSdk();
            }
            return instance;
        }
    }

    /// <summary>
    /// Plays a video; unless the player declines, onRewarded runs VideoFrames frames later.
    /// </summary>
    public static void PlayVideo(Action onRewarded)
    {
        if (Declines)
        {
            return;
        }
        EngineLoop.Later(delegate
        {
            if (onRewarded != null)
            {
                onRewarded();
            }
        }, VideoFrames);
    }

    public static void PlayFullVideoTime()
    {
    }

    public void ShowBannerBottom()
    {
    }

    public void CloseBanner()
    {
    }

    public void LoadBigNativeNormal()
    {
    }

    public void CloseBigNative()
    {
    }
}
