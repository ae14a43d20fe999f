// Stand-in for Unity's physics: rigid bodies without gravity, box colliders of the world scale,
// collision and trigger messages, OverlapSphere and RaycastAll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool isKinematic;
        public bool detectCollisions = true;
        public RigidbodyConstraints constraints;
        [NonSerialized] internal Vector3 force;
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else force += f;
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            float dist = Vector3.Distance(transform.position, explosionPosition);
            if (dist > explosionRadius) return;
            Vector3 dir = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(dir * explosionForce * (1 - dist / explosionRadius), mode);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddForce(Vector2 f) => velocity += f * Time.fixedDeltaTime / mass;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.par)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
        internal Vector3 Extents { get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
    }

    public class BoxCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        internal static void Reset() => touching.Clear();

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic)
                {
                    rb.velocity += rb.force / rb.mass * dt;
                    if (rb.constraints == RigidbodyConstraints.FreezePositionZ) rb.velocity.z = 0;
                    rb.transform.position += rb.velocity * dt;
                    rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * (dt / Mathf.Deg2Rad)) * rb.transform.rotation;
                }
                rb.force = Vector3.zero;
            }
            Collider[] cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || (ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
                    Vector3 d = a.transform.position - b.transform.position, e = a.Extents + b.Extents;
                    if (Math.Abs(d.x) >= e.x || Math.Abs(d.y) >= e.y || Math.Abs(d.z) >= e.z) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            var left = touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    World.SendAll(a.gameObject, "OnTriggerEnter", b);
                    World.SendAll(b.gameObject, "OnTriggerEnter", a);
                    continue;
                }
                Vector3 va = a.attachedRigidbody?.velocity ?? Vector3.zero, vb = b.attachedRigidbody?.velocity ?? Vector3.zero;
                var contact = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) / 2 } };
                World.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = vb - va, contacts = contact });
                World.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = va - vb, contacts = contact });
            }
            foreach (var (a, b) in left)
            {
                World.SendAll(a.gameObject, "OnTriggerExit", b);
                World.SendAll(b.gameObject, "OnTriggerExit", a);
            }
        }

        public static Collider[] OverlapSphere(Vector3 p, float radius) => Colliders().Where(c =>
        {
            Vector3 o = c.transform.position, e = c.Extents;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, o.x - e.x, o.x + e.x), Mathf.Clamp(p.y, o.y - e.y, o.y + e.y), Mathf.Clamp(p.z, o.z - e.z, o.z + e.z));
            return Vector3.Distance(p, q) <= radius;
        }).ToArray();

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 o = c.transform.position, e = c.Extents;
                float near = 0, far = maxDistance;
                float[] org = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { o.x - e.x, o.y - e.y, o.z - e.z }, max = { o.x + e.x, o.y + e.y, o.z + e.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f) { if (org[i] < min[i] || org[i] > max[i]) near = far + 1; continue; }
                    float t1 = (min[i] - org[i]) / dir[i], t2 = (max[i] - org[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hits.Add(new RaycastHit { collider = c, point = ray.origin + ray.direction * near });
            }
            return hits.ToArray();
        }
    }
}
