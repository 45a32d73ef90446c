// Stand-in for UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        /// <summary>
        /// This starts as null and keeps a null; Unity's Text starts empty and stores null as
        /// empty.
        /// </summary>
        public string text;
        public Color color = Color.white;
    }
}
