// Stand-in for spine-unity's AnimationReferenceAsset: a placeholder asset naming one animation and giving its duration.
using System;

namespace Spine.Unity
{
    public class AnimationReferenceAsset : UnityEngine.Object
    {
        /// <summary>
        /// When set, the animation is the one of this name in the asset's SkeletonData, so plays by
        /// name on the same data get the same duration.
        /// </summary>
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>
        /// The animation's name; the asset's own name where empty.
        /// </summary>
        public string animationName;

        /// <summary>
        /// Seconds the placeholder animation lasts.
        /// </summary>
        public float duration = SkeletonData.DefaultDuration;

        [NonSerialized]
        Animation animation;

        public AnimationReferenceAsset()
        {
        }

        public Animation Animation
        {
            get
            {
                string key = string.IsNullOrEmpty(animationName) ? (name ?? "") : animationName;
                if (animation == null || animation.Name != key)
                {
                    animation = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(true).FindAnimation(key) : new Animation(key, duration);
                }
                animation.Duration = duration;
                return animation;
            }
        }

        public static implicit operator Animation(AnimationReferenceAsset asset)
        {
            return asset == null ? null : asset.Animation;
        }
    }
}
