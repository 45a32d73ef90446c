// Stand-in for DG.Tweening.TweenExtensions: on a null or dead tween each does nothing.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// No complete argument here; DOTween's Kill takes one, false by default.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null && t.active)
            {
                DOTween.Kill(t);
            }
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active;
        }
    }
}
