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
    }
}
