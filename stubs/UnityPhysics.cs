// Stand-in for Unity's Camera and physics ray casts (Camera, Ray, RaycastHit, Physics, Collider,
// BoxCollider). A screen point is taken as an offset in world units from the camera, and the ray goes
// straight ahead along +z; colliders are boxes aligned with the axes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Ray(new Vector3(origin.x + position.x, origin.y + position.y, origin.z), new Vector3(0f, 0f, 1f));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider on an active object that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 c = box.transform.position + box.center;
                float near = 0f, far = float.MaxValue;
                bool hit = Slab(ray.origin.x, ray.direction.x, c.x, box.size.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, c.y, box.size.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, c.z, box.size.z, ref near, ref far);
                if (hit && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float min = center - size / 2f, max = center + size / 2f;
            if (Math.Abs(direction) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
