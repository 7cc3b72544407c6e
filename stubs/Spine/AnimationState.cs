// Stand-in for the Spine runtime's AnimationState: tracks play, loop and queue animations over time and fire Start/Complete/End.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Spine
{
    public class AnimationState
    {
        const int EventStart = 0;
        const int EventComplete = 1;
        const int EventEnd = 2;

        static readonly Animation EmptyAnimation = new Animation("<empty>", 0f);

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<KeyValuePair<TrackEntry, int>> events = new List<KeyValuePair<TrackEntry, int>>();
        bool draining;

        public AnimationState(SkeletonData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            this.data = data;
            TimeScale = 1f;
        }

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        public SkeletonData Data
        {
            get { return data; }
        }

        public float TimeScale { get; set; }

        /// <summary>
        /// The current entry of each track index; null where a track is empty.
        /// </summary>
        public ReadOnlyCollection<TrackEntry> Tracks
        {
            get { return tracks.AsReadOnly(); }
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // The placeholder data makes an animation for any name, so an unknown name never fails
            // here; Spine throws an ArgumentException for a name its data lacks.
            return SetAnimation(trackIndex, data.FindAnimation(animationName), loop);
        }

        /// <summary>
        /// Replaces the track's current entry (which ends) and drops whatever was queued after it.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null)
            {
                throw new ArgumentNullException("animation");
            }
            TrackEntry current = GetCurrent(trackIndex);
            if (current != null)
            {
                current.next = null;
                // The replaced entry ends at once because nothing is mixed here; Spine first
                // raises Interrupt for it and raises End only once the mix out of it is over.
                QueueEvent(current, EventEnd);
            }
            TrackEntry entry = new TrackEntry(animation, loop);
            SetCurrent(trackIndex, entry);
            Drain();
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            return AddAnimation(trackIndex, data.FindAnimation(animationName), loop, delay);
        }

        /// <summary>
        /// Queues an animation after the track's last entry. A delay of 0 or less starts it when
        /// that entry completes (for a looping entry, at the end of the loop it is in); a positive
        /// delay counts from that entry's start. On an empty track it plays at once, after a
        /// positive delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null)
            {
                throw new ArgumentNullException("animation");
            }
            TrackEntry entry = new TrackEntry(animation, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                entry.Delay = delay > 0f ? delay : 0f;
                SetCurrent(trackIndex, entry);
                Drain();
                return entry;
            }
            while (last.next != null)
            {
                last = last.next;
            }
            if (delay <= 0f)
            {
                // Spine adds a zero or negative delay to this end time and subtracts the mix
                // duration; here the given delay is dropped, and the entry starts exactly at the
                // end.
                delay = EndOf(last);
            }
            entry.Delay = delay;
            last.next = entry;
            return entry;
        }

        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            TrackEntry entry = AddAnimation(trackIndex, EmptyAnimation, false, delay);
            // Spine also makes mixDuration the entry's mix duration; here it only sets TrackEnd.
            entry.TrackEnd = mixDuration;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
            {
                return;
            }
            current.next = null;
            tracks[trackIndex] = null;
            QueueEvent(current, EventEnd);
            Drain();
        }

        /// <summary>
        /// Advances every track by delta (scaled by TimeScale and each entry's TimeScale), moves
        /// to queued entries whose start has come and ends tracks past their TrackEnd.
        /// </summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null)
                {
                    continue;
                }
                float currentDelta = delta * current.TimeScale;
                if (current.Delay > 0f)
                {
                    current.Delay -= currentDelta;
                    if (current.Delay > 0f)
                    {
                        continue;
                    }
                    currentDelta = -current.Delay;
                    current.Delay = 0f;
                }
                // Complete is queued here during Update; Spine queues Complete while applying, in
                // Apply.
                Advance(current, currentDelta);
                while (current.next != null && current.trackTime >= current.next.Delay)
                {
                    TrackEntry next = current.next;
                    // The time past the switch, in real seconds, goes to the new entry.
                    double leftover = current.TimeScale == 0f ? 0.0 : (current.trackTime - next.Delay) / current.TimeScale;
                    current.next = null;
                    QueueEvent(current, EventEnd);
                    next.Delay = 0f;
                    SetCurrent(i, next);
                    current = next;
                    Advance(current, leftover * current.TimeScale);
                }
                if (current.next == null && current.trackTime >= current.TrackEnd)
                {
                    tracks[i] = null;
                    QueueEvent(current, EventEnd);
                }
            }
            Drain();
        }

        /// <summary>
        /// Nothing is posed; true when some track has an entry playing (not waiting on a delay).
        /// </summary>
        public bool Apply(Skeleton skeleton)
        {
            if (skeleton == null)
            {
                throw new ArgumentNullException("skeleton");
            }
            bool applied = false;
            foreach (TrackEntry current in tracks)
            {
                if (current != null && current.Delay <= 0f)
                {
                    applied = true;
                }
            }
            return applied;
        }

        static float EndOf(TrackEntry last)
        {
            float duration = last.Animation.Duration;
            if (duration <= 0f)
            {
                return last.TrackTime;
            }
            if (last.Loop)
            {
                return duration * (float)(1 + Math.Floor(last.trackTime / duration));
            }
            return last.TrackTime > duration ? last.TrackTime : duration;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks[trackIndex] = entry;
            QueueEvent(entry, EventStart);
        }

        void Advance(TrackEntry entry, double delta)
        {
            double before = entry.trackTime;
            entry.trackTime = before + delta;
            float duration = entry.Animation.Duration;
            bool complete;
            if (entry.Loop && duration > 0f)
            {
                complete = Math.Floor(entry.trackTime / duration) > Math.Floor(before / duration);
            }
            else
            {
                complete = !entry.completeFired && entry.trackTime >= duration;
            }
            if (complete)
            {
                entry.completeFired = true;
                QueueEvent(entry, EventComplete);
            }
        }

        void QueueEvent(TrackEntry entry, int type)
        {
            events.Add(new KeyValuePair<TrackEntry, int>(entry, type));
        }

        /// <summary>
        /// Listeners run once the state is consistent; ones they cause run in the same pass.
        /// </summary>
        void Drain()
        {
            if (draining)
            {
                return;
            }
            draining = true;
            try
            {
                for (int k = 0; k < events.Count; k++)
                {
                    TrackEntry entry = events[k].Key;
                    switch (events[k].Value)
                    {
                        case EventStart:
                            entry.OnStart();
                            if (Start != null)
                            {
                                Start(entry);
                            }
                            break;
                        case EventComplete:
                            entry.OnComplete();
                            if (Complete != null)
                            {
                                Complete(entry);
                            }
                            break;
                        default:
                            entry.OnEnd();
                            if (End != null)
                            {
                                End(entry);
                            }
                            break;
                    }
                }
            }
            finally
            {
                events.Clear();
                draining = false;
            }
        }
    }
}
