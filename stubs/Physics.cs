// Stand-in for the Unity engine, not the engine: sphere colliders and triggers, the character
// controller on the ground plane y = 0, rigidbodies moved by velocity, and a straight-line
// navigation agent.
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>A sphere of this radius around its object.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public float radius { get; set; } = 0.5f;

        internal bool Overlaps(Vector3 center, float otherRadius) =>
            (transform.position - center).magnitude <= radius + otherRadius;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded => transform.position.y <= 0f;

        /// <summary>Adds the motion; the ground plane y = 0 stops a fall.</summary>
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            if (p.y < 0f)
                p.y = 0f;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public static class Physics
    {
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        /// <summary>Live non-trigger colliders on a layer in the mask that overlap the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.Live<Collider>().Where(c => !c.isTrigger && ((1 << c.gameObject.layer) & layerMask) != 0 && c.Overlaps(position, radius)).ToArray();
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward the destination on the flat, facing the way it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
                pathPending = true;
            }
        }

        Vector3 Remaining => hasPath ? new Vector3(target.x - transform.position.x, 0, target.z - transform.position.z) : Vector3.zero;

        public float remainingDistance => Remaining.magnitude;

        /// <summary>True from a new destination until the frame's motion has planned the straight path.</summary>
        public bool pathPending { get; private set; }

        public Vector3 desiredVelocity => remainingDistance > stoppingDistance ? Remaining.normalized * speed : Vector3.zero;

        internal void Step()
        {
            pathPending = false;
            float left = remainingDistance;
            if (left <= stoppingDistance)
                return;
            var way = Remaining.normalized;
            if (speed * Time.deltaTime < left - stoppingDistance)
                transform.position += way * (speed * Time.deltaTime);
            else // arrives: on the target, or a hair inside the stopping distance, so that rounding leaves it within
                transform.position = new Vector3(target.x, transform.position.y, target.z) - way * System.Math.Max(0f, stoppingDistance - 1e-4f);
            transform.rotation = Quaternion.LookRotation(way);
        }
    }
}
