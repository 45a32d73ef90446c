// Stand-in for UnityEngine.Screen (size set by the host).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;

        internal static void Clear()
        {
            width = 1080;
        }
    }
}
