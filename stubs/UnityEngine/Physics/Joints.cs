// Stand-in for Unity's Joint, SpringJoint and SpringJoint2D: plain state (src only sets connectedBody), no forces.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class SpringJoint : Joint
    {
    }

    public class Joint2D : Behaviour
    {
    }

    public class SpringJoint2D : Joint2D
    {
    }
}
