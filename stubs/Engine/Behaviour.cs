// Stand-in for UnityEngine.Behaviour.
namespace UnityEngine
{
    /// <summary>
    /// Empty here, while Unity's Behaviour adds enabled and isActiveAndEnabled.
    /// </summary>
    public class Behaviour : Component
    {
    }
}
