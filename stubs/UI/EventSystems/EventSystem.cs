// Stand-in for UnityEngine.EventSystems.EventSystem: only what a PointerEventData is made with.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Empty here; Unity's EventSystem also carries EventSystem.current and selection state.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }
}
