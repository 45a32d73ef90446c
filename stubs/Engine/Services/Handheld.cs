// Stand-in for UnityEngine.Handheld (vibrations counted).
namespace UnityEngine
{
    public static class Handheld
    {
        internal static int VibrateCount;

        public static void Vibrate()
        {
            VibrateCount++;
        }

        internal static void Clear()
        {
            VibrateCount = 0;
        }
    }
}
