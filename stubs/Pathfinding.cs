// Stand-in for the A* Pathfinding Project (Pathfinding): in an arena with no obstacles the
// shortest path is a straight line, so AIPath walks straight to its destination at maxSpeed.
using UnityEngine;

namespace Pathfinding
{
    public enum OrientationMode { ZAxisForward, YAxisForward }

    public class Seeker : MonoBehaviour { }

    public class AIPath : MonoBehaviour
    {
        Vector3? target;
        public float maxSpeed { get; set; } = 5f;
        public OrientationMode orientation { get; set; }
        public bool enableRotation { get; set; } = true;
        public Vector3 desiredVelocity { get; private set; }

        public Vector3 destination
        {
            set => target = value;
        }

        internal override void EngineUpdate()
        {
            if (target == null || Time.deltaTime <= 0f)
                return;
            Vector2 to = (Vector2)(target.Value - transform.position);
            desiredVelocity = to.magnitude > 0.01f ? (Vector3)(to.normalized * maxSpeed) : Vector3.zero;
            transform.position = Vector2.MoveTowards(transform.position, target.Value, maxSpeed * Time.deltaTime);
        }
    }
}
