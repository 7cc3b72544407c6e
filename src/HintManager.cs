using System.Collections.Generic;
using UnityEngine;

public class HintManager : MonoBehaviour 
{
    public static HintManager instance;

    /// <summary>
    /// Yumurtalar için hint listesi
    /// </summary>
    public List<Hint> eggHints;
    /// <summary>
    /// Hediye kutusu/kabarcık için hint listesi
    /// </summary>
    public List<Hint> giftHints;
    /// <summary>
    /// HintManager görsel şu anda gösteriyor mu diye tutan Enum
    /// </summary>
    public HintManState state;
    /// <summary>
    /// Bir hint gösteriliyorsa direkt diğer hint gösterilmesini engellemek için timer.
    /// Hint gösterildikten sonra belli bir süre diğer hintler gösterilmiyor.
    /// </summary>
    public float showTimer;
    /// <summary>
    /// Hintlerin gösterilme süresi
    /// </summary>
    public float showTime = 4;

    void Awake()
    {
        instance = this;
        eggHints = new List<Hint>();
        giftHints = new List<Hint>();
        state = HintManState.None;
    }

    /// <summary>
    /// Hint'i ilgili listeye yerleştirir
    /// </summary>
    /// <param name="_hint"></param>
    public static void ManageHint(Hint _hint)
    {
        switch (_hint.type)
        {
            case HintType.HintTapEgg:
                {
                    instance.eggHints.Add(_hint);
                    break;
                }
            case HintType.HintTapGift:
                {
                    instance.giftHints.Add(_hint);
                    break;
                }
        }
    }

    /// <summary>
    /// Bir hint gösterilebilir mi diye bakan fonksiyon
    /// Dönen değerin true olması sürekli hint açılmasın diye
    /// bu fonksiyona bakarak direkt diğer hintlerin timerını başlatıyorum.
    /// </summary>
    public static bool CanShowHint(Hint _hint)
    {
        bool res = true;

        if (instance.state == HintManState.None && World.ObjIsInCameraArea(_hint.gameObject.transform.parent.gameObject))
        {
            instance.state = HintManState.Show;
        }
        else
        {
            res = false;
        }

        return res;
    }


    /// <summary>
    /// Yumurta hintlerinin timerlarını resetler
    /// </summary>
    public static void ResetEggHintTimers()
    {
        foreach (var item in instance.eggHints)
        {
            if (item != null)
                item.ResetRepeatTimer();
        }
    }

    /// <summary>
    /// Hediye hintlerinin timerlarını resetler.
    /// </summary>
    public static void ResetGiftHintTimers()
    {
        foreach (var item in instance.giftHints)
        {
            if (item != null)
                item.ResetRepeatTimer();
        }
    }

    /// <summary>
    /// Hint silme fonksiyonu. Hint objesine ait listeyi belirlemem için tip olarak objenin kendisini yolluyorum.
    /// </summary>
    /// <param name="_hint"></param>
    public static void RemoveHint(Hint _hint)
    {
        switch (_hint.type)
        {
            case HintType.HintTapEgg:
                {
                    if (instance.eggHints.Contains(_hint))
                        instance.eggHints.Remove(_hint);
                    break;
                }
            case HintType.HintTapGift:
                {
                    if (instance.giftHints.Contains(_hint))
                        instance.giftHints.Remove(_hint);
                    break;
                }
        }
    }


    void Update () 
	{
        if (state == HintManState.Show)
        {
            showTimer += Time.deltaTime;
            if (showTimer >= showTime)
            {
                showTimer = 0;
                state = HintManState.None;
            }
        }
    }
}
