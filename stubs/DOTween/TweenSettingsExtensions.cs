// Stand-in for DG.Tweening.TweenSettingsExtensions: on a null or dead tween each does nothing.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && s.active)
            {
                s.duration += interval;
            }
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // The ease is dropped; DOTween would store it on t.
            return t;
        }
    }
}
