// Stand-in for UnityEngine.Physics: queries over the enabled box colliders of active objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in World.ActiveColliders())
            {
                if (collider.GetBounds().SqrDistance(position) <= radius * radius)
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in World.ActiveColliders())
            {
                Bounds box = collider.GetBounds();
                float enter = 0f;
                float exit = float.MaxValue;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float origin = At(ray.origin, axis);
                    float direction = At(ray.direction, axis);
                    if (Mathf.Abs(direction) < 1e-6f)
                    {
                        hit = origin >= At(box.min, axis) && origin <= At(box.max, axis);
                        continue;
                    }
                    float t1 = (At(box.min, axis) - origin) / direction;
                    float t2 = (At(box.max, axis) - origin) / direction;
                    // Because enter starts at 0, a ray whose origin is inside a box hits it at
                    // distance 0; Unity's Raycast does not detect colliders that contain its
                    // origin.
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                    hit = enter <= exit;
                }
                if (hit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        private static float At(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }
}
