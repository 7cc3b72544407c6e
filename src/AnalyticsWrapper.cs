/*
 * Keeps a single analytics object alive across scene loads and rounds saved play time down to
 * five-minute steps for Update to advance. It also sends events to Flurry that fire at most once,
 * by saving a flag per key.
 */
using System;
using System.Collections.Generic;
using KHD;
using UnityEngine;
using ClearSky;

public class AnalyticsWrapper : MonoBehaviour {
	static AnalyticsWrapper instance;
	int last_minutes_tracked = 0;

	const int MINUTES_TRACK_INTERVAL = 5;

	// Use this for initialization
	void Start () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(instance);
			instance.Init();
		} else
			DestroyImmediate(this);
	}

	void Init() {
		// Play time is divided by 60, then snapped down to a multiple of 5. For example, 790 gives
		// 13.2, and floor(13.2 / 5) = 2, so the start value is 10.
		last_minutes_tracked = (int)Math.Floor(CalneNor.SavedData.total_play_time / 60.0 / MINUTES_TRACK_INTERVAL) * MINUTES_TRACK_INTERVAL;
		
	}

	/// <summary>
	/// The flag is saved before logging, and int.MinValue means no value parameter is sent.
	/// </summary>
	public static void TrackEventOnce(string key, string action = null, string label = null, int value = int.MinValue) {
		if (CalneNor.SavedData.GetInt("TrackedOnce" + key) == 1)
			return;
		CalneNor.SavedData.SetInt("TrackedOnce" + key, 1);
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		if (action != null)
			parameters["action"] = action;
		if (label != null)
			parameters["label"] = label;
		if (value != int.MinValue)
			parameters["value"] = value.ToString();
		FlurryAnalytics.Instance.LogEvent(key, parameters);
	}

	// Update is called once per frame
	void Update () {

		if (CalneNor.SavedData.total_play_time / 60.0 >= last_minutes_tracked + MINUTES_TRACK_INTERVAL) {
			last_minutes_tracked = last_minutes_tracked + MINUTES_TRACK_INTERVAL;
			
		}
	}
}
