// Stand-in for DOTweenModuleUI: DOFade on the UI components, from the alpha at the call to the end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            // The start alpha is read here at the call; DOTween reads it when the tween starts
            // playing.
            float start = target.alpha;
            return DOTween.To(target, duration, p => target.alpha = DOTween.Between(start, endValue, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.To(target, duration, p => target.color = WithAlpha(target.color, DOTween.Between(start, endValue, p)));
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.To(target, duration, p => target.color = WithAlpha(target.color, DOTween.Between(start, endValue, p)));
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }
    }
}
