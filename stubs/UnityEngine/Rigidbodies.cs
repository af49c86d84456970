// Stand-in for Unity's engine (UnityEngine.Rigidbody, Rigidbody2D): plain fields, no physics simulation.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public sealed class Rigidbody2D : Component
    {
        public bool freezeRotation { get; set; }

        public float gravityScale { get; set; } = 1f;

        public bool isKinematic { get; set; }

        public float mass { get; set; } = 1f;

        public Vector2 velocity { get; set; }

        /// <summary>No simulation: the torque has no effect.</summary>
        public void AddTorque(float torque)
        {
        }
    }
}
