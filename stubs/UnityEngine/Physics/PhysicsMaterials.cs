// Stand-in for Unity's PhysicMaterial and PhysicsMaterial2D: plain assets that colliders hold; the plain physics reads nothing from them.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }

    public class PhysicsMaterial2D : Object
    {
    }
}
