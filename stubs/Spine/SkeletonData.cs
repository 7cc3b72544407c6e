// Stand-in for the Spine runtime's SkeletonData: placeholder data whose animations and skins are made on first use by name.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        /// <summary>
        /// Duration given to an animation that is first asked for by name.
        /// </summary>
        public const float DefaultDuration = 1f;

        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
        readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public SkeletonData(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// The placeholder data knows every name: an unknown one gets a new animation of
        /// DefaultDuration, kept for later look-ups.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            if (animationName == null)
            {
                throw new System.ArgumentNullException("animationName");
            }
            Animation animation;
            if (!animations.TryGetValue(animationName, out animation))
            {
                animation = new Animation(animationName, DefaultDuration);
                animations.Add(animationName, animation);
            }
            return animation;
        }

        public Skin FindSkin(string skinName)
        {
            if (skinName == null)
            {
                throw new System.ArgumentNullException("skinName");
            }
            Skin skin;
            if (!skins.TryGetValue(skinName, out skin))
            {
                skin = new Skin(skinName);
                skins.Add(skinName, skin);
            }
            return skin;
        }
    }
}
