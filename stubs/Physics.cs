// Stand-in for the Unity engine's physics and cameras (Physics.Raycast against axis-aligned boxes,
// Collider, BoxCollider, CharacterController, Rigidbody, Camera): a plain stand-in, not a physics engine.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider c in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                float t;
                Vector3 normal;
                if (c.Intersect(ray, out t, out normal) && t <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = normal };
            }
            return hitInfo.collider != null;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract void Box(out Vector3 center, out Vector3 half);

        // A ray that starts inside a collider does not hit it, as in Unity.
        internal bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            Vector3 c, h;
            Box(out c, out h);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            bool inside = true;
            t = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i] - c[i], d = ray.direction[i];
                inside &= Math.Abs(o) <= h[i];
                if (Math.Abs(d) < 1e-8f) { if (Math.Abs(o) > h[i]) return false; continue; }
                float t1 = (-h[i] - o) / d, t2 = (h[i] - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
            }
            if (inside || near > far || near < 0) return false;
            t = near;
            float sign = -Math.Sign(ray.direction[axis]);
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;

        internal override void Box(out Vector3 c, out Vector3 half)
        {
            // Unity's BoxCollider turns with its transform; this box stays aligned to the world
            // axes, so a rotated object is hit as if unrotated.
            c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
            half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;

        internal override void Box(out Vector3 c, out Vector3 half)
        {
            c = transform.position;
            // Unity's CharacterController is a capsule; here it is a box with the same radius and
            // height.
            half = Vector3.Scale(new Vector3(radius, height / 2, radius), transform.lossyScale);
        }

        // Moves by the motion; a fall stops on the collider below.
        public void Move(Vector3 motion)
        {
            // Unlike Unity's Move, horizontal motion passes through colliders with no sliding;
            // only a fall is stopped.
            Vector3 p = transform.position + new Vector3(motion.x, 0, motion.z);
            RaycastHit ground;
            if (motion.y < 0 && Physics.Raycast(p, Vector3.down, out ground, height / 2 - motion.y)) p.y = ground.point.y + height / 2;
            else p.y += motion.y;
            transform.position = p;
        }

        /// <summary>
        /// Unity's SimpleMove ignores the speed's y and adds gravity; this stub moves along y as
        /// given, with no gravity.
        /// </summary>
        public void SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // A force applied to a mass of 1 over one physics step of 0.02 s.
        public void AddForce(Vector3 force) { velocity += force * 0.02f; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            return new Ray(transform.position, transform.rotation * new Vector3((position.x * 2 - 1) * tan * aspect, (position.y * 2 - 1) * tan, 1));
        }
    }
}
