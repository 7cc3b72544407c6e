/*
 * Fills two countdown displays for a Timer: the time left now, and the time that would be left
 * after a two-hour speed-up. Both account for the timer's skipMinutes. Each also moves a masked
 * progress bar from -158 when the timer has just started to 0 when it is due.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpTimer : MonoBehaviour
{
    public float speedUpTime = 15f;
    public TimerCanvas timer;
    public TimerCanvas timerSpeedUp;

    public void Init(Timer _timer)
    {
        System.TimeSpan ts = _timer.targetTime - System.DateTime.Now.AddMinutes(_timer.skipMinutes);

        int h = 0;
        int m = (int) (ts.TotalSeconds / 60);
        // Seconds are rounded up, so 119.2 seconds left gives 1 minute 60 seconds, which becomes
        // 02:00 below.
        int s = (int) (System.Math.Ceiling(ts.TotalSeconds % 60));

        if (s == 60)
        {
            s = 0;
            m += 1;
        }
        
        // 3725 seconds gives 62 minutes, which becomes 1 hour 2 minutes, shown as 01:02:05. The
        // hour part appears only when it is above zero.
        while (m >= 60)
        {
            m = m - 60;
            h += 1;
        }

        string stH = (h > 9 ? "" : "0") + h.ToString("0") + ":";
        timer.timeLeft.text =
            (h > 0 ? stH : "") + (m > 9 ? "" : "0") + m.ToString("0") + ":" + (s < 10 ? "0" : "") + s;

        System.TimeSpan total = _timer.targetTime - _timer.startTime;
        
        // A total of zero or less would divide by zero, so in that case the bar is left unchanged.
        if (total.TotalSeconds > 0)
        {
            double perc = (System.DateTime.Now.AddMinutes(_timer.skipMinutes) - _timer.startTime).TotalSeconds / total.TotalSeconds;
            timer.maskedProgress.localPosition = new Vector3(-158 + (float) (158 * perc), 0, 0);
        }

        // Previews the state two hours from now, matching the extra 120 minutes added in the
        // progress calculation below.
        System.DateTime twoHoursLater = System.DateTime.Now.Add(System.TimeSpan.FromSeconds(2 * 3600));
        System.TimeSpan tsSpeedUp = _timer.targetTime - twoHoursLater.AddMinutes(_timer.skipMinutes);

        if (tsSpeedUp.TotalSeconds > 0)
        {
            int hours = 0;
            int _minutes = (int) (tsSpeedUp.TotalSeconds / 60);
            int _seconds = (int) (System.Math.Ceiling(tsSpeedUp.TotalSeconds % 60));

            if (_seconds == 60)
            {
                _seconds = 0;
                _minutes += 1;
            }

            while (_minutes >= 60)
            {
                _minutes = _minutes - 60;
                hours += 1;
            }

            string stH2 = (hours > 9 ? "" : "0") + hours.ToString("0") + ":";

            timerSpeedUp.timeLeft.text =
                (hours > 0 ? stH2 : "") + (_minutes > 9 ? "" : "0") + _minutes.ToString("0") + ":" +
                (_seconds < 10 ? "0" : "") + _seconds;

            double perc = (System.DateTime.Now.AddMinutes(_timer.skipMinutes + 120) - _timer.startTime).TotalSeconds / total.TotalSeconds;
            timerSpeedUp.maskedProgress.localPosition = new Vector3(-158 + (float)(158 * perc), 0, 0);
        }
        else
        {
            // When two hours would finish the timer, the preview shows zero time and a full bar.
            timerSpeedUp.timeLeft.text = "00:00";
            timerSpeedUp.maskedProgress.localPosition = new Vector3(0, 0, 0);
        }
    }
}
