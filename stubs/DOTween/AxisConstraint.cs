// Stand-in for DG.Tweening.AxisConstraint.
namespace DG.Tweening
{
    public enum AxisConstraint
    {
        None = 0,
        /// <summary>
        /// DOTween also defines X, Z and W; this stub has only None and Y.
        /// </summary>
        Y = 4
    }
}
