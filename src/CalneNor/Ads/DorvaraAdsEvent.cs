/*
 * Defines the object passed around for ad events, which pairs one identifier from a fixed list of
 * ad lifecycle events with an optional payload of any type.
 */
using System;

namespace CalneNor.Ads
{
	/// <summary>
	/// Represents an event within the runtime of the application
	/// </summary>
	public class DorvaraAdsEvent
	{
		/// <summary>
		/// Members take consecutive integer values from 0 in declaration order, so inserting or
		/// reordering a member shifts the numeric value of every later one.
		/// </summary>
		public enum eventId
		{
			INTERSTITIAL_LOADED = 0,
			INTERSTITIAL_OPENED,
			INTERSTITIAL_CLICKED,
			INTERSTITIAL_CLOSED,
			INTERSTITIAL_NOFILL,
			INTERSTITIAL_ERROR,
			INTERSTITIAL_VIDEO_LOADED,
			INTERSTITIAL_VIDEO_OPENED,
			INTERSTITIAL_VIDEO_CLOSED,
			INTERSTITIAL_VIDEO_COMPLETED,
			INTERSTITIAL_VIDEO_CLICKED,
			INTERSTITIAL_VIDEO_NOFILL,
			INTERSTITIAL_VIDEO_ERROR,
			REWARDED_VIDEO_LOADED,
			REWARDED_VIDEO_OPENED,
			REWARDED_VIDEO_CLOSED,
			REWARDED_VIDEO_COMPLETED,
			REWARDED_VIDEO_CLICKED,
			REWARDED_VIDEO_NOFILL,
			REWARDED_VIDEO_ERROR,
			PANEL_LOADED,
			PANEL_SHOW,
			PANEL_CLICK,
			PANEL_NOFILL,
			PANEL_ERROR
		}

		public eventId id {get;set;}
		/// <summary>
		/// Declared as object, so the payload may be null and readers must cast it to whatever type
		/// the event's sender stored.
		/// </summary>
		public object data {get;set;}

		/// <summary>
		/// Create a new instance of the DorvaraAdsEvent class
		/// with the specified properties
		/// </summary>
		/// <param name="_id">The id of the event</param>
		/// <param name="_data">The event object's data. Can be any kind of object</param>
		public DorvaraAdsEvent(eventId _id, Object _data)
		{
			id = _id;
			data = _data;
		}

	} // end class
} // end namespace
