// Stand-in for Unity's engine (Physics, colliders, Rigidbody): each enabled collider of an active
// object is a sphere of radius round its position; nothing moves rigidbodies.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = null;
            Vector3 d = direction.normalized;
            foreach (Collider c in Engine.Active().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 m = origin - c.transform.position;
                float reach = radius + c.radius;
                float b = Vector3.Dot(m, d);
                float rest = Vector3.Dot(m, m) - reach * reach;
                float disc = b * b - rest;
                // Colliders that already hold the start are left out.
                if (m.magnitude <= c.radius || disc < 0.0F)
                {
                    continue;
                }
                float t = Math.Max(0.0F, -b - (float)Math.Sqrt(disc));
                if ((rest > 0.0F && b > 0.0F) || t > maxDistance || (hitInfo != null && t >= hitInfo.distance))
                {
                    continue;
                }
                Vector3 centre = origin + d * t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = c.transform.position + (centre - c.transform.position).normalized * c.radius };
            }
            return hitInfo != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return SphereCast(start, 0.0F, end - start, out hitInfo, Vector3.Distance(start, end));
        }
    }

    public class RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Behaviour
    {
        // Stand-in only: the sphere that the casts meet.
        public float radius = 0.5F;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// The force is added straight to velocity, with no mass or time step, unlike Unity's
        /// default ForceMode.Force.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            this.velocity = this.velocity + force;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = this.transform.position - explosionPosition;
            // Beyond explosionRadius the factor turns negative and pulls the body inward, while
            // Unity applies no force there.
            this.AddForce(away.normalized * (explosionForce * (1.0F - away.magnitude / explosionRadius)));
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
