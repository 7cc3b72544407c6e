/*
 * Wraps the current TrackEntry of one track and remembers its time scale. This lets pause set the
 * scale to 0, lets continueT restore it, and makes new entries inherit it.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineTrack
{    
    public TrackEntry track;
    public int index;
    float timeScale;
    public SpineTrack(int ind)
	{
        index = ind;
        timeScale = 1f;
	}

    public void setAnimation(TrackEntry _track)
	{
        track = _track;
        track.TimeScale = timeScale;
	}

    public void pause()
	{
        track.TimeScale = 0;
	}

    public void continueT()
    {
        track.TimeScale = timeScale;
    }

    public void setTimeScale(float _timeScale)
	{
        timeScale = _timeScale;
        track.TimeScale = timeScale;
    }
}
