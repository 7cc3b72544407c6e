// Stand-in for the SuperAwesome SDK's per-format ad store: placements loaded and played, reported through the callback on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tv.superawesome.sdk.publisher
{
    internal class SAAdPlacements
    {
        readonly bool isVideo;
        readonly HashSet<int> loaded = new HashSet<int>();
        Action<int, SAEvent> callback;

        internal SAAdPlacements(bool isVideo)
        {
            this.isVideo = isVideo;
        }

        internal void SetCallback(Action<int, SAEvent> value)
        {
            callback = value;
        }

        /// <summary>
        /// adLoaded on the next frame, or adAlreadyLoaded when the placement is loaded.
        /// </summary>
        internal void Load(int placementId)
        {
            EngineLoop.Later(delegate
            {
                Report(placementId, loaded.Add(placementId) ? SAEvent.adLoaded : SAEvent.adAlreadyLoaded);
            });
        }

        internal bool HasAdAvailable(int placementId)
        {
            return loaded.Contains(placementId);
        }

        /// <summary>
        /// A loaded placement is used up: adShown on the next frame, then (for a video adEnded
        /// and) adClosed on the one after. Otherwise adFailedToShow on the next frame.
        /// </summary>
        internal void Play(int placementId)
        {
            if (!loaded.Remove(placementId))
            {
                EngineLoop.Later(delegate
                {
                    Report(placementId, SAEvent.adFailedToShow);
                });
                return;
            }
            EngineLoop.Later(delegate
            {
                Report(placementId, SAEvent.adShown);
            });
            EngineLoop.Later(delegate
            {
                if (isVideo)
                {
                    Report(placementId, SAEvent.adEnded);
                }
                Report(placementId, SAEvent.adClosed);
            }, 2);
        }

        void Report(int placementId, SAEvent adEvent)
        {
            if (callback != null)
            {
                callback(placementId, adEvent);
            }
        }
    }
}
