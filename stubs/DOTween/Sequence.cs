// Stand-in for DG.Tweening.Sequence: only intervals are appended, so it is a timer.
namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal Sequence()
        {
        }
    }
}
