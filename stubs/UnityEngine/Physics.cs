// Stand-in for the Unity engine's physics and cameras (UnityEngine), which no registry serves and which
// is not rebuilt: box-shaped colliders whose overlaps become contacts, rays against their bounds, and
// orthographic cameras that turn screen points into rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 Size { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                Vector3 half = Size / 2;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                    Vector3 world = transform.TransformPoint(corner);
                    min = Vector3.Min(min, world);
                    max = Vector3.Max(max, world);
                }
                return new Bounds(min, max);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }

        public void Move(Vector3 motion)
        {
            // Moves by the full motion with no collision and returns nothing, whereas Unity's Move
            // stops at colliders and returns CollisionFlags.
            transform.position += motion;
        }
    }

    public class Collision
    {
        public Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; private set; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int GetMask(params string[] layerNames)
        {
            // Only Unity's built-in layer names are known here; any other name adds no bit,
            // whereas Unity also looks up the layers named in the project.
            return layerNames.Select(n => Array.IndexOf(builtIn, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | (1 << i));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject go in Engine.LiveObjects().Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
            {
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    // Each collider is hit through its axis-aligned world bounds, not its shape,
                    // and an origin inside the bounds gives distance 0, whereas Unity misses
                    // colliders that contain the origin.
                    float distance = Distance(ray, c.bounds);
                    if (distance <= maxDistance && distance < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { collider = c, distance = distance };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        // The slab test: where the ray enters the box, or infinity when it misses.
        static float Distance(Ray ray, Bounds b)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera current { get; internal set; }

        public static Camera main
        {
            get { return Engine.Cameras().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera")); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 offset = new Vector3((pos.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (pos.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
        }
    }
}
