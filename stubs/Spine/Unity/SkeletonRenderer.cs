// Stand-in for spine-unity's SkeletonRenderer: holds the Skeleton built from its data asset; nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>
        /// Skin set on the new skeleton; none where empty or "default".
        /// </summary>
        public string initialSkinName;

        [NonSerialized]
        bool valid;

        /// <summary>
        /// The instance the skeleton was built for: a copy made by Instantiate builds its own.
        /// </summary>
        [NonSerialized]
        int validFor;

        [NonSerialized]
        public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public bool IsValid
        {
            get { return valid && validFor == GetInstanceID(); }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>
        /// Builds a new skeleton from skeletonDataAsset, unless already valid and not overwriting.
        /// Without a data asset the renderer stays invalid and has no skeleton.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite)
            {
                return;
            }
            valid = false;
            skeleton = null;
            if (skeletonDataAsset == null)
            {
                return;
            }
            skeleton = skeletonDataAsset.NewSkeleton(initialSkinName);
            if (skeleton == null)
            {
                return;
            }
            SetValid();
        }

        protected void SetValid()
        {
            valid = true;
            validFor = GetInstanceID();
        }
    }
}
