// Stand-in for UnityEngine.Bounds: the world box the physics tests use.
namespace UnityEngine
{
    internal struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x
                && min.y <= other.max.y && max.y >= other.min.y
                && min.z <= other.max.z && max.z >= other.min.z;
        }

        public float SqrDistance(Vector3 point)
        {
            float dx = Mathf.Max(0f, Mathf.Max(min.x - point.x, point.x - max.x));
            float dy = Mathf.Max(0f, Mathf.Max(min.y - point.y, point.y - max.y));
            float dz = Mathf.Max(0f, Mathf.Max(min.z - point.z, point.z - max.z));
            return dx * dx + dy * dy + dz * dz;
        }
    }
}
