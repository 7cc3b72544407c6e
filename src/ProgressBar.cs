/*
 * The loading bar behind Loader. Value runs from 0 to 1 and fills the bar image. Change handlers
 * hear every new value; done handlers run once, when the bar shows full.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image bar;
    private float value;
    private bool done;
    private Action<float> changed;
    private Action finished;

    public float Value
    {
        get { return value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v != this.value)
            {
                this.value = v;
                if (changed != null)
                {
                    changed(v);
                }
            }
        }
    }

    public void OnChange(Action<float> handler)
    {
        changed += handler;
    }

    public void OnDone(Action handler)
    {
        finished += handler;
    }

    public void Update()
    {
        if (bar != null)
        {
            bar.fillAmount = value;
        }

        if (value >= 1 && !done && finished != null)
        {
            done = true;
            finished();
        }
    }
}
