// Stand-in for DG.Tweening.ShortcutExtensions: the Transform shortcuts, from the value at the call to the end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            // Each shortcut here captures its start value at the call, whereas DOTween captures it
            // when the tween starts, so a change made in between is overwritten.
            Vector3 start = target.localScale;
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return DOTween.To(target, duration, p => target.localScale = DOTween.Between(start, end, p));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float start = target.localScale.y;
            return DOTween.To(target, duration, p =>
            {
                Vector3 scale = target.localScale;
                scale.y = DOTween.Between(start, endValue, p);
                target.localScale = scale;
            });
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            float start = target.localScale.z;
            return DOTween.To(target, duration, p =>
            {
                Vector3 scale = target.localScale;
                scale.z = DOTween.Between(start, endValue, p);
                target.localScale = scale;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            return DOTween.To(target, duration, p => target.position = Snap(DOTween.Between(start, endValue, p), snapping));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.localPosition;
            return DOTween.To(target, duration, p => target.localPosition = Snap(DOTween.Between(start, endValue, p), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.x;
            return DOTween.To(target, duration, p =>
            {
                Vector3 position = target.localPosition;
                position.x = Snap(DOTween.Between(start, endValue, p), snapping);
                target.localPosition = position;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.y;
            return DOTween.To(target, duration, p =>
            {
                Vector3 position = target.localPosition;
                position.y = Snap(DOTween.Between(start, endValue, p), snapping);
                target.localPosition = position;
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = target.localRotation;
            Quaternion end = Quaternion.Euler(endValue);
            return DOTween.To(target, duration, p => target.localRotation = DOTween.Between(start, end, p));
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
        {
            Vector3 direction = towards - target.position;
            if (axisConstraint == AxisConstraint.Y)
            {
                direction.y = 0f;
            }
            Quaternion start = target.rotation;
            Quaternion end = Quaternion.LookRotation(direction);
            return DOTween.To(target, duration, p => target.rotation = DOTween.Between(start, end, p));
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            return snapping ? new Vector3(Snap(value.x, true), Snap(value.y, true), Snap(value.z, true)) : value;
        }
    }
}
