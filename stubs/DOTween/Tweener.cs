// Stand-in for DG.Tweening.Tweener: a tween that sets a value between its start and end.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Action<float> setter;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.setter = setter;
        }

        internal override void Apply(float progress)
        {
            setter(progress);
        }
    }
}
