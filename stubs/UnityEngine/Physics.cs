// Stand-in for the Unity engine's physics (UnityEngine): colliders as axis-aligned bounds, raycasts
// against them, rigidbodies that fall asleep at rest and joints. A plain stand-in, not Unity: no
// gravity or dynamics, only the members that the game's scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 Size => Vector3.one;

        // Rotation is ignored: the bounds are the scaled size around the centre.
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var scale = transform.lossyScale;
            var middle = transform.position + transform.rotation * Vector3.Scale(scale, center);
            var size = Vector3.Scale(scale, Size);
            var half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
            return (middle - half, middle + half);
        }

        internal bool Overlaps(Collider other)
        {
            var (a, b) = (Bounds(), other.Bounds());
            for (int i = 0; i < 3; i++)
                if (a.min[i] >= b.max[i] || b.min[i] >= a.max[i])
                    return false;
            return true;
        }

        // Distance along the ray to where it enters the bounds, or -1.
        internal float Hit(Ray ray)
        {
            var (min, max) = Bounds();
            // A ray whose origin lies inside the bounds hits here at distance 0, since near starts
            // at 0. Unity's raycast does not report a collider that contains the ray's origin.
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ray.direction[i]) < 1e-6f)
                {
                    if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
                        return -1;
                    continue;
                }
                var t1 = (min[i] - ray.origin[i]) / ray.direction[i];
                var t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// The sphere is treated as a box with sides twice the radius, unlike Unity, whose sphere
        /// collider is round.
        /// </summary>
        internal override Vector3 Size => Vector3.one * radius * 2;
    }

    /// <summary>
    /// Without a Size override this collider is a unit box at the transform, unlike Unity, which
    /// uses the mesh's shape.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic,
        ContinuousSpeculative
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public CollisionDetectionMode collisionDetectionMode;
        Vector3 _lastPosition;
        int _stillSteps;

        // A body that has not moved for a second of fixed steps sleeps until woken or moved.
        public bool IsSleeping() => _stillSteps > 60;
        public void WakeUp() => _stillSteps = 0;

        internal void Step()
        {
            _stillSteps = transform.position == _lastPosition ? _stillSteps + 1 : 0;
            _lastPosition = transform.position;
        }
    }

    public class FixedJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            foreach (var c in Colliders())
            {
                var distance = c.Hit(ray);
                if (distance >= 0 && distance <= maxDistance && (layerMask & (1 << c.gameObject.layer)) != 0 && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}
