// Stand-in for UnityEngine.BoxCollider: an axis-aligned world box (position, size times the world scale).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Bounds GetBounds()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 extent = Vector3.Scale(size, scale);
            // Rotation is ignored and there is no center offset here, unlike Unity's BoxCollider.
            return new Bounds(transform.position, new Vector3(Mathf.Abs(extent.x), Mathf.Abs(extent.y), Mathf.Abs(extent.z)));
        }
    }
}
