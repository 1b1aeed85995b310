// Stand-in for the engine's navigation (the 5.x NavMeshAgent in UnityEngine): no mesh; an agent walks straight at its
// destination at its speed and stops within the stopping distance.
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }

    public sealed class NavMeshAgent : Behaviour, IEngineTick
    {
        Vector3 m_Destination;
        bool m_HasPath, m_Stopped;
        public float radius = 0.5f;
        public float height = 2f;
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public Vector3 velocity { get; set; }
        public bool pathPending { get { return false; } }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_HasPath || m_Stopped) return Vector3.zero;
                Vector3 d = m_Destination - transform.position;
                return d.magnitude <= stoppingDistance ? Vector3.zero : d.normalized * speed;
            }
        }

        /// <summary>
        /// Always true and no path is searched, so pathPending stays false; Unity can return false
        /// and computes paths over later frames.
        /// </summary>
        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }

        public void Stop() { m_Stopped = true; velocity = Vector3.zero; }
        public void Stop(bool stopUpdates) { Stop(); }
        public void Resume() { m_Stopped = false; }

        /// <summary>
        /// Full speed from the first tick: acceleration, autoBraking and obstacle avoidance are
        /// ignored here, unlike Unity.
        /// </summary>
        void IEngineTick.Tick(float dt)
        {
            Vector3 v = desiredVelocity;
            velocity = v;
            if (v == Vector3.zero || !updatePosition) return;
            Vector3 pos = transform.position;
            float left = Vector3.Distance(pos, m_Destination) - stoppingDistance;
            transform.position = Vector3.MoveTowards(pos, m_Destination, Mathf.Min(speed * dt, Mathf.Max(0f, left)));
            Vector3 flat = new Vector3(v.x, 0, v.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
        }
    }

}
