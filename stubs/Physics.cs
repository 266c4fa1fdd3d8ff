// Stand-in for UnityEngine's physics: bodies that move by their velocity and sphere colliders; the
// contacts are found in Host.Frame.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
    }
}
