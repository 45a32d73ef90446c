// Stand-in for UnityEngine.Sprite (no pixels: there is no renderer).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
