// Stand-in for DG.Tweening.Ease: every ease plays as linear here.
namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>
        /// DOTween's Ease defines many more values; only OutElastic exists here.
        /// </summary>
        OutElastic
    }
}
