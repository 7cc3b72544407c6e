// Stand-in for Unity's AudioSource and AudioClip: nothing is heard; a source reports isPlaying for its clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private int clipSamples;
        private int clipFrequency;

        // Length in seconds: samples over frequency.
        public float length
        {
            get { return clipFrequency > 0 ? (float)clipSamples / clipFrequency : 0f; }
        }

        // A silent clip of lengthSamples samples per channel.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip();
            clip.name = name;
            clip.clipSamples = lengthSamples;
            clip.clipFrequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float pitch = 1f;

        public float volume = 1f;

        public bool loop;

        private bool started;
        private float playStart;
        private float oneShotEnd = float.NegativeInfinity;

        // Playing from Play (or PlayDelayed) until the clip's length, divided by |pitch|, has
        // passed on Time.time (for ever while loop is set), or while a one-shot lasts.
        public bool isPlaying
        {
            get
            {
                if (Time.time < oneShotEnd)
                {
                    return true;
                }
                if (!started || clip == null)
                {
                    return false;
                }
                return loop || Time.time < playStart + Duration(clip);
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            started = clip != null;
            playStart = Time.time + delay;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
            {
                oneShotEnd = Mathf.Max(oneShotEnd, Time.time + Duration(clip));
            }
        }

        public void Stop()
        {
            started = false;
            oneShotEnd = float.NegativeInfinity;
        }

        private float Duration(AudioClip played)
        {
            float speed = Mathf.Abs(pitch);
            return speed > 0f ? played.length / speed : float.PositiveInfinity;
        }
    }
}
