// Stand-in for Unity's Rigidbody, Collider, BoxCollider, Collision and ForceMode (UnityEngine): no physics step, only state.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public sealed class Rigidbody : Component
    {
        Vector3 m_AngularVelocity;

        public bool isKinematic { get; set; }

        public Vector3 velocity { get; set; }

        public float maxAngularVelocity { get; set; } = 7f;

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set
            {
                m_AngularVelocity = value;
                float m = value.magnitude;
                if (m > maxAngularVelocity && m > 0f)
                    m_AngularVelocity = value * (maxAngularVelocity / m);
            }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        // Unit mass: a force or acceleration acts for one fixed step, an impulse or velocity change at once.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // This stub changes velocity even when isKinematic is set, unlike Unity, where forces
            // do not move kinematic bodies.
            velocity += Change(force, mode);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = m_AngularVelocity + Change(transform.rotation * torque, mode);
        }

        static Vector3 Change(Vector3 v, ForceMode mode)
        {
            return mode == ForceMode.Force || mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime : v;
        }
    }

    public abstract class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public sealed class BoxCollider : Collider
    {
    }

    public class Collision
    {
        readonly GameObject m_Other;

        internal Collision(GameObject other)
        {
            m_Other = other;
        }

        public GameObject gameObject { get { return m_Other; } }

        public Transform transform { get { return m_Other.transform; } }
    }
}
