// Stand-in for Unity's engine (UnityEngine.Collider, BoxCollider, CharacterController, CollisionFlags,
// Collider2D, CircleCollider2D, Collision2D, ContactPoint2D): plain fields, no physics. CharacterController.Move
// moves the transform by the motion and is always grounded; collision data comes from the host
// (EngineHost.CollisionEnter2D).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    // No physics: the controller always stands on the ground, so downward motion is dropped.
    public class CharacterController : Collider
    {
        public bool isGrounded
        {
            get { return true; }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.y < 0f)
            {
                motion.y = 0f;
            }
            transform.position = transform.position + motion;
            return CollisionFlags.Below;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint2D
    {
        private readonly Vector2 contactPoint;
        private readonly Vector2 contactNormal;

        public ContactPoint2D(Vector2 point, Vector2 normal)
        {
            contactPoint = point;
            contactNormal = normal;
        }

        public Vector2 point
        {
            get { return contactPoint; }
        }

        public Vector2 normal
        {
            get { return contactNormal; }
        }
    }

    public class Collision2D
    {
        private readonly GameObject other;
        private readonly ContactPoint2D[] points;

        public Collision2D(GameObject gameObject, params ContactPoint2D[] contacts)
        {
            other = gameObject;
            points = contacts ?? new ContactPoint2D[0];
        }

        public GameObject gameObject
        {
            get { return other; }
        }

        public ContactPoint2D[] contacts
        {
            get { return points; }
        }
    }
}
