// Stand-in for DG.Tweening.Tween: time played against its duration, and what runs when it completes.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal bool active = true;
        internal TweenCallback onComplete;

        internal bool TargetDestroyed
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        internal virtual void Apply(float progress)
        {
        }
    }
}
