// Stand-in for spine-unity's SkeletonGraphic (the UI form): a skeleton and an animation state with a tint; nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>
        /// Skin set on the new skeleton; none where empty or "default".
        /// </summary>
        public string initialSkinName;

        public Color color = Color.white;

        public float timeScale = 1f;

        [NonSerialized]
        Skeleton skeleton;

        [NonSerialized]
        AnimationState state;

        /// <summary>
        /// The instance the skeleton was built for: a copy made by Instantiate builds its own.
        /// </summary>
        [NonSerialized]
        int validFor;

        public bool IsValid
        {
            get { return skeleton != null && validFor == GetInstanceID(); }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        void Awake()
        {
            Initialize(false);
        }

        /// <summary>
        /// Builds a new skeleton and animation state from skeletonDataAsset, unless already valid
        /// and not overwriting. Without a data asset nothing is built.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite)
            {
                return;
            }
            skeleton = null;
            state = null;
            if (skeletonDataAsset == null)
            {
                return;
            }
            skeleton = skeletonDataAsset.NewSkeleton(initialSkinName);
            if (skeleton == null)
            {
                return;
            }
            state = new AnimationState(skeleton.Data);
            validFor = GetInstanceID();
        }

        void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            if (!IsValid || state == null)
            {
                return;
            }
            deltaTime *= timeScale;
            state.Update(deltaTime);
            state.Apply(skeleton);
        }
    }
}
