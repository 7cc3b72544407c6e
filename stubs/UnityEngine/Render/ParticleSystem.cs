// Stand-in for Unity's ParticleSystem: no particles are simulated; a played system is alive for its duration.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem owner)
            {
                system = owner;
            }

            public float duration
            {
                get { return system.systemDuration; }
                set { system.systemDuration = value; }
            }

            public bool loop
            {
                get { return system.systemLoop; }
                set { system.systemLoop = value; }
            }
        }

        private float systemDuration = 5f;
        private bool systemLoop;
        private bool playing;
        private float playStart;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        // Playing from Play until the duration has passed on Time.time, for ever while looping.
        public bool isPlaying
        {
            get { return playing && (systemLoop || Time.time < playStart + systemDuration); }
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = true;
                system.playStart = Time.time;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        // There are no particles to remove; playback is left as it is.
        public void Clear(bool withChildren = true)
        {
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.isPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
