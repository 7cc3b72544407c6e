// Stand-in for Unity's physics engine step (placeholder until the physics stand-in lands).
namespace UnityEngine
{
    internal static class PhysicsEngine
    {
        internal static void Step(float dt)
        {
        }
    }
}
