// Stand-in for UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// This field is unclamped, while Unity's Image clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1f;
    }
}
