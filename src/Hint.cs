using UnityEngine;

public class Hint : MonoBehaviour
{
    /// <summary>
    /// Hint'in tekrarlanma süresi
    /// </summary>
    public float repeatInterval = 10f;

    public float finalRepeatInterval = 10f;
    /// <summary>
    /// Tekrarlanma süresi için geçen süreyi tutan sayaç
    /// </summary>
    public float repeatIntervalTimer;
    /// <summary>
    /// Hint'in bekleme süresi
    /// </summary>
    public float waitTime = 5f;
    /// <summary>
    /// Bekleme süresi için geçen süreyi tutan sayaç
    /// </summary>
    public float waitTimer;
    /// <summary>
    /// Hint animasyonu için gerekli olan Animator
    /// </summary>
    public Animator animator;
    /// <summary>
    /// Hint animasyonu için kullanılan animation clip
    /// </summary>
    public AnimationClip animationClip;
    /// <summary>
    /// Hint'in state i
    /// </summary>
    public HintState state;
    /// <summary>
    /// Hint'in tipi
    /// </summary>
    public HintType type;

    void Start()
    {
        finalRepeatInterval = repeatInterval + Random.Range(-2, 2);
        if (state == HintState.Enable)
            Enable();
    }

    public void Init(HintType _type, float _repeatInterval = 0, float _waitTime = 0)
    {
        if (_repeatInterval != 0)
        {
            repeatInterval = _repeatInterval;
            finalRepeatInterval = _repeatInterval + Random.Range(-2, 2);
        }
        if (_waitTime != 0)
            waitTime = _waitTime;

        type = _type;
        repeatIntervalTimer = repeatInterval;
    }

    /// <summary>
    /// Hint'i aktif eder
    /// </summary>
    public void Enable()
    {
        HintManager.ManageHint(this);
        state = HintState.Enable;
    }

    /// <summary>
    /// Hint'i pasif eder
    /// </summary>
    public void Disable()
    {
        state = HintState.Disable;
    }

    /// <summary>
    /// Hint oynatılmak için hazır olunca gösterilmercek diye ayrı aksi halde kapatılacak ve reset atılmayacak.
    /// </summary>
    public void ResetWaitTimer()
    {
        waitTimer = 0;
    }

    public void ResetRepeatTimer()
    {
        repeatIntervalTimer = 0;
        finalRepeatInterval = repeatInterval + Random.Range(-2, 2);
    }

    public void DestroyHint()
    {
        state = HintState.Destroy;
        HintManager.RemoveHint(this);
        Destroy(this);
    }


    void Update () 
	{
        if (state == HintState.Enable)
        {
            switch (type)
            {
                case HintType.HintTapEgg:
                    {
                        if ((waitTimer += Time.deltaTime) >= waitTime)
                        {
                            if ((repeatIntervalTimer += Time.deltaTime) >= finalRepeatInterval)
                            {
                                if (HintManager.CanShowHint(this))
                                {
                                    animator.Play(animationClip.name);
                                    HintManager.ResetEggHintTimers();
                                }
                                ResetRepeatTimer();
                            }
                        }
                        break;
                    }
                case HintType.HintTapGift:
                    {
                        if ((waitTimer += Time.deltaTime) >= waitTime)
                        {
                            if ((repeatIntervalTimer += Time.deltaTime) >= finalRepeatInterval)
                            {
                                if (HintManager.CanShowHint(this))
                                {
                                    animator.Play(animationClip.name);
                                    HintManager.ResetGiftHintTimers();
                                }
                                ResetRepeatTimer();
                            }
                        }
                        break;
                    }
            }
        }
    }
}
