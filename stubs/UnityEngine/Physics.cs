// Stand-in for the Unity engine: physics queries. Physics.Raycast tests a ray against the BoxColliders that
// active objects in the scene carry (each box placed by its transform: position, rotation and scale), on the
// layers of the mask (1 << GameObject.layer); the nearest hit wins. As in Unity, a ray that starts inside a
// box does not hit that box.
using System;

namespace UnityEngine
{
    /// <summary>A box of `size` around `center`, both in the local space of its transform.</summary>
    public sealed class BoxCollider : Component
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>A disabled collider is not hit by rays.</summary>
        public bool enabled { get; set; } = true;

        /// <summary>Distance along the ray (unit direction) to where it enters the box, or -1.</summary>
        internal float Intersect(Vector3 origin, Vector3 direction, out Vector3 normal)
        {
            normal = Vector3.zero;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(origin);
            Vector3 d = t.InverseTransformPoint(origin + direction) - o;   // keeps the ray's parameter
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - Math.Abs(size[i]) * 0.5f, hi = center[i] + Math.Abs(size[i]) * 0.5f;
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo || o[i] > hi) return -1f;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                float enterSign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; enterSign = 1f; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = enterSign; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return -1f;
            }
            if (axis < 0 || tMin < 0f) return -1f;   // no entry face, or the ray starts inside
            Vector3 n = Vector3.zero;
            Vector3 scale = t.lossyScale;
            n[axis] = sign / (scale[axis] == 0f ? 1f : scale[axis]);
            normal = (t.rotation * n).normalized;
            return tMin;
        }
    }

    public struct RaycastHit
    {
        internal BoxCollider hitCollider;

        /// <summary>Where the ray hit, in world space.</summary>
        public Vector3 point { get; internal set; }
        /// <summary>The surface normal where the ray hit.</summary>
        public Vector3 normal { get; internal set; }
        /// <summary>From the ray's origin to the point.</summary>
        public float distance { get; internal set; }
        /// <summary>The transform of the collider that was hit.</summary>
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the mask's layers within maxDistance along the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            bool found = false;
            float best = maxDistance;
            foreach (GameObject go in SceneGraph.AllObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    BoxCollider col = c as BoxCollider;
                    if (col == null || col.destroyed || !col.enabled) continue;
                    float dist = col.Intersect(origin, dir, out Vector3 normal);
                    if (dist < 0f || dist > best) continue;
                    best = dist;
                    found = true;
                    hitInfo = new RaycastHit { hitCollider = col, point = origin + dir * dist, normal = normal, distance = dist };
                }
            }
            return found;
        }
    }
}
