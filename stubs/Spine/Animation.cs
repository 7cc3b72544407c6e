// Stand-in for the Spine runtime's Animation: a name and a duration; nothing is posed or drawn.
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        public float Duration { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
