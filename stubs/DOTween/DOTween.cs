// Stand-in for DG.Tweening.DOTween: the running tweens, advanced by the engine's step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private const float TimeTolerance = 0.0001f;

        private static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action<float> setter)
        {
            return Add(new Tweener(target, duration, setter));
        }

        internal static void Kill(Tween tween)
        {
            tween.active = false;
            tweens.Remove(tween);
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (tween.TargetDestroyed)
                {
                    Kill(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                bool complete = tween.elapsed >= tween.duration - TimeTolerance;
                try
                {
                    // Progress is elapsed time over duration with no ease applied; DOTween would
                    // shape it by the tween's ease, which defaults to OutQuad.
                    tween.Apply(complete ? 1f : tween.elapsed / tween.duration);
                    if (complete)
                    {
                        Kill(tween);
                        if (tween.onComplete != null)
                        {
                            tween.onComplete();
                        }
                    }
                }
                catch (Exception e)
                {
                    Kill(tween);
                    World.Report(e);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Tween tween in tweens)
            {
                tween.active = false;
            }
            tweens.Clear();
        }

        internal static float Between(float start, float end, float progress)
        {
            return progress >= 1f ? end : start + (end - start) * progress;
        }

        internal static Vector3 Between(Vector3 start, Vector3 end, float progress)
        {
            return progress >= 1f ? end : start + (end - start) * progress;
        }

        internal static Quaternion Between(Quaternion start, Quaternion end, float progress)
        {
            return progress >= 1f ? end : Quaternion.Slerp(start, end, progress);
        }

        private static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }
    }
}
