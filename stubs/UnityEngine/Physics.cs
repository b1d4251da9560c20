// A stand-in for the Unity engine, not Unity's code: rigid bodies, box-shaped colliders, triggers
// and rays, in the plainest form that lets the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse,
        VelocityChange,
        Acceleration
    }

    public class Rigidbody : Component
    {
        internal Vector3 pendingVelocity, pendingSpin;
        public float mass = 1, drag;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // Forces are gathered and applied in the next physics step.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            pendingVelocity += mode == ForceMode.Force ? force * dt / mass : mode == ForceMode.Acceleration ? force * dt
                : mode == ForceMode.Impulse ? force / mass : force;
        }

        public void AddTorque(float x, float y, float z) => pendingSpin += new Vector3(x, y, z) * Time.fixedDeltaTime / mass;
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    /// <summary>A world-axis box from the position, the centre and the size or radius.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 extents => Vector3.zero;
        internal Vector3 min => transform.position + center - extents;
        internal Vector3 max => transform.position + center + extents;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 extents => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 extents => new Vector3(radius, radius, radius);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;

        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class CharacterController : Component
    {
    }

    public static class Physics
    {
        static readonly Vector3 earth = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Vector3 gravity = earth;

        internal static void Reset()
        {
            gravity = earth;
            touching.Clear();
        }

        static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in GameObject.Live())
            {
                all.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
            }
            return all;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!rb.isKinematic)
                {
                    rb.velocity += rb.pendingVelocity + (rb.useGravity ? gravity * dt : Vector3.zero);
                    rb.velocity *= 1 / (1 + rb.drag * dt);
                    rb.angularVelocity += rb.pendingSpin;
                    go.transform.position += rb.velocity * dt;
                    if (rb.angularVelocity != Vector3.zero)
                    {
                        rb.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt / Mathf.Deg2Rad, rb.angularVelocity) * rb.rotation;
                    }
                    PushOut(rb);
                }
                rb.pendingVelocity = rb.pendingSpin = Vector3.zero;
            }
            Triggers();
        }

        // Moves the body out of the solid colliders it sinks into, along the shallowest axis, and
        // clears the velocity into them.
        static void PushOut(Rigidbody rb)
        {
            Collider own = rb.gameObject.components.Find(c => c is Collider k && !k.isTrigger) as Collider;
            foreach (Collider c in own == null ? new List<Collider>() : Colliders())
            {
                if (c.isTrigger || c.transform.IsUnder(rb.transform))
                {
                    continue;
                }
                Vector3 ownMin = own.min, ownMax = own.max, min = c.min, max = c.max;
                int axis = -1;
                float push = float.MaxValue;
                for (int i = 0; i < 3 && push != 0; i++)
                {
                    float up = max[i] - ownMin[i], down = ownMax[i] - min[i];
                    float d = up <= 0 || down <= 0 ? 0 : up < down ? up : -down;
                    if (Math.Abs(d) < Math.Abs(push))
                    {
                        push = d;
                        axis = i;
                    }
                }
                if (push != 0)
                {
                    Vector3 p = rb.transform.position, v = rb.velocity;
                    p[axis] += push;
                    v[axis] = v[axis] * push < 0 ? 0 : v[axis];
                    rb.transform.position = p;
                    rb.velocity = v;
                }
            }
        }

        // A collider belongs to the body on its object or on a parent.
        static bool HasBody(Transform t) => t != null && (t.GetComponent<Rigidbody>() != null || HasBody(t.parent));

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        // OnTriggerEnter, then OnTriggerStay each step, then OnTriggerExit, on both objects.
        static void Triggers()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b)
                        && (HasBody(a.transform) || HasBody(b.transform)))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in now)
            {
                Send(a, b, before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!now.Contains((a, b)))
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach ((Collider to, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour m in to.gameObject.Scripts())
                {
                    m.Send(message, other);
                }
            }
        }

        /// <summary>The nearest collider along the ray; one the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 min = c.min, max = c.max;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        enter = origin[i] <= min[i] || origin[i] >= max[i] ? float.PositiveInfinity : enter;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        axis = i;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= maxDistance && enter < hitInfo.distance)
                {
                    Vector3 normal = Vector3.zero;
                    normal[axis] = d[axis] > 0 ? -1 : 1;
                    hitInfo = new RaycastHit { distance = enter, point = origin + d * enter, normal = normal, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, (end - start).magnitude);
    }
}
