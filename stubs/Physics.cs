// Stand-in for the Unity engine, not the engine: axis-aligned box colliders and the capsule casts the
// game's scripts make against them.
using System;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// How far the point lies from the box; zero inside it.
        /// </summary>
        internal float Distance(Vector3 point)
        {
            Vector3 middle = transform.position + center;
            Vector3 outside = new Vector3(Outside(point.x - middle.x, size.x), Outside(point.y - middle.y, size.y), Outside(point.z - middle.z, size.z));
            return outside.magnitude;
        }

        private static float Outside(float offset, float extent) => Math.Max(Math.Abs(offset) - extent / 2, 0);
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            return CapsuleCast(point1, point2, radius, direction, out _, maxDistance);
        }

        /// <summary>
        /// Sweeps the capsule between the two points along the direction for the distance, and reports
        /// the nearest collider it touches on the way; colliders it overlaps at the start are ignored.
        /// </summary>
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 sweep = direction.normalized * maxDistance;
            float nearest = float.MaxValue;
            if (sweep == Vector3.zero)
            {
                return false;
            }
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                // The gap between capsule and box, with the capsule moved by the fraction t of the sweep.
                Func<float, float> gap = t => Minimum(s => box.Distance(point1 + (point2 - point1) * s + sweep * t), out _) - radius;
                if (gap(0) <= 0 || box.Distance((point1 + point2) / 2 + sweep / 2) > radius + ((point2 - point1).magnitude + maxDistance) / 2 || Minimum(gap, out float touching) > 0)
                {
                    continue;
                }
                float free = 0;
                for (int i = 0; i < 24; i++)
                {
                    float middle = (free + touching) / 2;
                    if (gap(middle) > 0)
                    {
                        free = middle;
                    }
                    else
                    {
                        touching = middle;
                    }
                }
                if (touching < nearest)
                {
                    nearest = touching;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// The least value of a convex function over 0 to 1, and where it lies, by golden-section search.
        /// </summary>
        private static float Minimum(Func<float, float> convex, out float at)
        {
            const float ratio = 0.618034f;
            float low = 0;
            float high = 1;
            float left = 1 - ratio;
            float right = ratio;
            float left_value = convex(left);
            float right_value = convex(right);
            for (int i = 0; i < 24; i++)
            {
                if (left_value <= right_value)
                {
                    high = right;
                    right = left;
                    right_value = left_value;
                    left = high - ratio * (high - low);
                    left_value = convex(left);
                }
                else
                {
                    low = left;
                    left = right;
                    left_value = right_value;
                    right = low + ratio * (high - low);
                    right_value = convex(right);
                }
            }
            at = (low + high) / 2;
            return convex(at);
        }
    }
}
