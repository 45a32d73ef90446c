// Stand-in for UnityEngine.UI.InputField.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        /// <summary>
        /// Starts null here and raises no change event, whereas Unity's InputField starts empty and
        /// raises onValueChanged.
        /// </summary>
        public string text;
    }
}
