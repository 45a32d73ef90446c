// Stand-in for UnityEngine.Time: one fixed 0.02 s step at a time.
namespace UnityEngine
{
    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float time { get; internal set; }
    }
}
