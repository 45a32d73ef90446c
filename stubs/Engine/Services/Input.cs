// Stand-in for UnityEngine.Input (pointer set by the host).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        internal static void Clear()
        {
            mousePosition = Vector3.zero;
        }
    }
}
