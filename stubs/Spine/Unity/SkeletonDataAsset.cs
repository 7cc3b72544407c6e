// Stand-in for spine-unity's SkeletonDataAsset: a placeholder asset whose SkeletonData knows animations and skins by name.
using System;

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        [NonSerialized]
        SkeletonData skeletonData;

        public SkeletonDataAsset()
        {
        }

        /// <summary>
        /// The same SkeletonData on every call, made on the first.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new SkeletonData(name);
            }
            return skeletonData;
        }

        /// <summary>
        /// A new skeleton on this asset's data, with the given skin set; none where it is empty or "default".
        /// </summary>
        internal Skeleton NewSkeleton(string initialSkinName)
        {
            SkeletonData data = GetSkeletonData(false);
            if (data == null)
            {
                return null;
            }
            Skeleton skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
            {
                skeleton.SetSkin(initialSkinName);
            }
            return skeleton;
        }
    }
}
