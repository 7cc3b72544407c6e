// Stand-in for spine-unity's SkeletonAnimation (with the project's InitializeCustom patch): an AnimationState advanced by game time.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        protected AnimationState state;

        /// <summary>
        /// Animation started on track 0 at initialisation, with loop.
        /// </summary>
        protected string _animationName;

        public bool loop;

        public float timeScale = 1f;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        /// <summary>
        /// The name of track 0's current animation. Setting it plays that animation on track 0
        /// with loop; null or empty clears the track.
        /// </summary>
        public string AnimationName
        {
            get
            {
                if (!IsValid)
                {
                    return _animationName;
                }
                TrackEntry current = state.GetCurrent(0);
                return current == null ? null : current.Animation.Name;
            }
            set
            {
                _animationName = value;
                if (!IsValid)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite)
            {
                return;
            }
            base.Initialize(overwrite);
            state = null;
            if (!IsValid)
            {
                return;
            }
            state = new AnimationState(skeleton.Data);
            PlayInitialAnimation();
        }

        /// <summary>
        /// Like Initialize, but keeps the skeleton assigned to the public field just before and
        /// builds the animation state for it. With no skeleton assigned it is Initialize.
        /// </summary>
        public void InitializeCustom(bool overwrite)
        {
            if (IsValid && !overwrite)
            {
                return;
            }
            if (skeleton == null)
            {
                Initialize(overwrite);
                return;
            }
            state = new AnimationState(skeleton.Data);
            SetValid();
            PlayInitialAnimation();
        }

        void PlayInitialAnimation()
        {
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        void Update()
        {
            Update(Time.deltaTime);
        }

        /// <summary>
        /// Advances the animation state by deltaTime times timeScale and applies it.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!IsValid)
            {
                return;
            }
            deltaTime *= timeScale;
            state.Update(deltaTime);
            state.Apply(skeleton);
        }
    }
}
