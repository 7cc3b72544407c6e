// Stand-in for the Spine runtime's TrackEntry: one animation playing (or queued) on a track.
namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class TrackEntry
    {
        internal TrackEntry next;
        internal bool completeFired;

        /// <summary>
        /// Track time summed in double, so 60 frames of 1/60 s reach a 1 s duration.
        /// </summary>
        internal double trackTime;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
            TimeScale = 1f;
            TrackEnd = float.MaxValue;
        }

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }

        /// <summary>
        /// Seconds this entry has played, scaled by its TimeScale and the state's.
        /// </summary>
        public float TrackTime
        {
            get { return (float)trackTime; }
            set { trackTime = value; }
        }

        /// <summary>
        /// While the entry is queued: the time on the previous entry's track clock at which it
        /// starts. While it is current: seconds left before it starts playing.
        /// </summary>
        public float Delay { get; set; }

        public float TimeScale { get; set; }

        /// <summary>
        /// Track time after which an entry with nothing queued after it clears the track.
        /// </summary>
        public float TrackEnd { get; set; }

        public bool IsComplete
        {
            get { return trackTime >= Animation.Duration; }
        }

        internal void OnStart()
        {
            if (Start != null)
            {
                Start(this);
            }
        }

        internal void OnComplete()
        {
            if (Complete != null)
            {
                Complete(this);
            }
        }

        internal void OnEnd()
        {
            if (End != null)
            {
                End(this);
            }
        }

        public override string ToString()
        {
            return Animation == null ? "<none>" : Animation.Name;
        }
    }
}
