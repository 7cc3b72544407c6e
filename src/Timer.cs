/*
 * Counts down to targetTime, showing the remaining time as text and, while shown, scaling a
 * progress bar by the fraction of time elapsed since startTime. SetTime sets the target and either
 * restores startTime from SavedData under the given key or writes the current time there, so
 * progress survives a reload. skipMinutes moves "now" forward by the same amount for both the
 * display and IsDone. Start adds a trigger collider and a Timer-type Touchable so that taps reach
 * Touchable.Touch, and Update keeps that collider enabled only while the timer is showing.
 */
using UnityEngine;
using TMPro;
using CalneNor;

public class Timer : MonoBehaviour
{
    public TextMeshPro timerText;
    public GameObject box;
    public System.DateTime targetTime;
    public bool started;
    public bool showing;
    public BoxCollider2D myCollider;
    public Transform progressBar;
    public System.DateTime startTime;
    public bool matchingTimer;
    public int skipMinutes = 0;
    private System.DateTime skippedTime;

    private void Awake()
    {
        // Moves the timer up to its grandparent and keeps its world position. The object must have
        // a parent, and if that parent has no parent the timer becomes a root object.
        transform.SetParent(transform.parent.parent, true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Sets the scale to 1 and then multiplies by 1.1, so the net scale is always 1.1 whatever
        // the prefab had, while the text shrinks to 0.9 of its own scale.
        transform.localScale = Vector3.one * 1f;
        transform.localScale *= 1.1f;
        timerText.transform.localScale *= 0.9f;

        myCollider = gameObject.AddComponent<BoxCollider2D>();
        myCollider.isTrigger = true;
        myCollider.size = new Vector2(1.25f, 0.8f);
        Touchable t = gameObject.AddComponent<Touchable>();
        t.type = TouchableTypes.Timer;
        t.timer = this;
    }

    // Update is called once per frame
    void Update()
    {
        // A hidden timer keeps counting but cannot be tapped.
        myCollider.enabled = showing;
        UpdateText();
    }

    void UpdateText()
    {
        // The same skip shift is used in IsDone, so the display and completion always agree.
        System.DateTime currentTime = System.DateTime.Now.AddMinutes(skipMinutes);
        System.TimeSpan timeLeft = targetTime.Subtract(currentTime);

        int hourCount = 0;
        int minuts = (int)(timeLeft.TotalSeconds / 60);
        // Seconds round up, so 90.3 s left gives 1 minute and ceil(30.3) = 31, shown as "01:31";
        // 119.5 s gives ceil(59.5) = 60, which the next branch turns into 2 minutes and 0 seconds.
        int seconds = (int)System.Math.Ceiling(timeLeft.TotalSeconds % 60);
        if (seconds == 60)
        {
            seconds = 0;
            minuts++;
        }

        // Splits whole hours out of the minutes, so 3725 s becomes 62 minutes and then 1 hour and
        // 2 minutes, shown as "01:02:05".
        while (minuts >= 60)
        {
            minuts -= 60;
            hourCount++;
        }

        string hours = ((hourCount > 9) ? "" : "0") + hourCount.ToString("0") + ":";

        // The mspace tag gives each digit a fixed width so the text does not shift as it ticks;
        // the hours part appears only when at least one hour remains.
        timerText.text = "<mspace=0.6em>" + (hourCount > 0 ? hours : "") + (minuts > 9 ? "" : "0") + minuts.ToString("0") + ":" + (seconds < 10 ? "0" : "") + seconds;
        if (showing)
        {
            // Guards against dividing by a zero-length span.
            if ((targetTime - startTime).TotalSeconds > 0f)
            {
                // Fraction of the span already elapsed: with a start of 10:00, a target of 10:10
                // and a time of 10:04, p = 240 / 600 = 0.4.
                double p = (currentTime - startTime).TotalSeconds / (targetTime - startTime).TotalSeconds;
                progressBar.localScale = new Vector3((float)p, 1, 1);

            }
        }
    }

    /// <summary>
    /// Formats a second count as mm:ss with truncation, so 125.7 gives "02:05".
    /// </summary>
    void SetText(float timer)
    {
        int minutes = (int)(timer / 60);
        int seconds = (int)(timer % 60);

        timerText.text = (minutes < 10 ? "0" : "") + minutes + ":" + (seconds < 10 ? "0" : "") + seconds;
    }

    public void SetSkipMinutes(int _skipMinutes)
    {
        skipMinutes = _skipMinutes;
    }

    /// <summary>
    /// Uses an absolute target. When load is true, startTime is parsed from the string stored under
    /// key str; otherwise the current time is saved under that key for a later load.
    /// </summary>
    public void SetTime(System.DateTime time, bool load, string str)
    {
        targetTime = time;
        started = true;
        showing = true;

        if (load)
        {
            startTime = System.DateTime.Parse(SavedData.GetString(str));
        }
        else
        {
            startTime = System.DateTime.Now;

            SavedData.SetString(str, startTime.ToString());
        }

        UpdateText();
    }

    /// <summary>
    /// Same as the other overload, except the target is now plus the given span.
    /// </summary>
    public void SetTime(System.TimeSpan time, bool load, string str)
    {
        targetTime = System.DateTime.Now.Add(time);
        started = true;
        showing = true;

        if (load)
        {
            startTime = System.DateTime.Parse(SavedData.GetString(str));
        }
        else
        {
            startTime = System.DateTime.Now;

            SavedData.SetString(str, startTime.ToString());
        }

        UpdateText();
    }

    /// <summary>
    /// Returns true only once per SetTime: the first call at or after the target clears started,
    /// and every later call returns false until SetTime runs again.
    /// </summary>
    public bool IsDone()
    {
        if (System.DateTime.Now.AddMinutes(skipMinutes) >= targetTime)
        {
            if (started)
            {
                started = false;
                return true;
            }
        }
        return false;
    }

    public void Show()
    {
        showing = true;
        timerText.GetComponent<MeshRenderer>().enabled = true;
        box.GetComponent<SpriteRenderer>().enabled = true;
        progressBar.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides only the renderers and the bar's parent, not the timer object, so Update keeps
    /// counting.
    /// </summary>
    public void Hide()
    {
        showing = false;
        timerText.GetComponent<MeshRenderer>().enabled = false;
        box.GetComponent<SpriteRenderer>().enabled = false;
        progressBar.parent.gameObject.SetActive(false);
    }
}
