// Stand-in for the Unity engine (not Unity): the vector math, rays, colliders, camera and navigation agent that
// the scripts call. Colliders are spheres of a radius; there is no navigation mesh, an agent walks straight.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
        public static Vector3 operator *(Vector3 a, float d) { return N.Vector3.Multiply(a, d); }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return ((N.Vector3)this).Length(); } }
        public Vector3 normalized { get { return N.Vector3.Normalize(this); } }

        public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a, b); }
        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a, b); }
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) { return N.Vector3.Reflect(inDirection, inNormal); }

        // Turns current towards target by at most maxRadiansDelta, its length by at most maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            Vector3 from = current.normalized, to = target.normalized;
            float cos = Math.Clamp(Dot(from, to), -1f, 1f);
            Vector3 direction = to;
            if (Math.Acos(cos) > maxRadiansDelta)
                direction = from * MathF.Cos(maxRadiansDelta) + (to - from * cos).normalized * MathF.Sin(maxRadiansDelta);
            float length = current.magnitude;
            return direction * (length + Math.Clamp(target.magnitude - length, -maxMagnitudeDelta, maxMagnitudeDelta));
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return N.Vector3.Transform(v, N.Quaternion.Normalize(new N.Quaternion(q.x, q.y, q.z, q.w)));
        }

        // The rotation that turns Vector3.forward to forward, keeping up above.
        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 f = N.Vector3.Normalize(forward), r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f)), u = N.Vector3.Cross(f, r);
            var q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
        public override string ToString() { return $"{x:0},{y:0} {width:0}x{height:0}"; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }

        // The nearest collider of an active object along the ray; one that the ray starts inside is skipped, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = float.MaxValue;
            foreach (var c in Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Collider>()))
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir), square = c.radius * c.radius;
                float aside = Vector3.Dot(toCentre, toCentre) - along * along;
                if (Vector3.Dot(toCentre, toCentre) < square || along < 0 || aside > square)
                    continue;
                float distance = along - MathF.Sqrt(square - aside);
                if (distance < nearest)
                {
                    nearest = distance;
                    hit.point = origin + dir * distance;
                    hit.normal = (hit.point - c.transform.position).normalized;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The camera's enabled flag is not checked here; Unity's Camera.main only returns an
        /// enabled camera.
        /// </summary>
        public static Camera main { get { return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == "MainCamera")?.GetComponent<Camera>(); } }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float up = MathF.Tan(fieldOfView * MathF.PI / 360), right = up * Screen.width / Screen.height;
            // The ray starts at the camera's position; Unity's starts on the camera's near clip
            // plane.
            return new Ray(transform.position, transform.rotation * new Vector3((position.x * 2 - 1) * right, (position.y * 2 - 1) * up, 1));
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public void SetDestination(Vector3 target) { destination = target; }

        internal void Step()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            // The agent moves at full speed from the first frame and never turns its object,
            // whereas Unity's agent accelerates and by default rotates the object to face its
            // motion.
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }
}
