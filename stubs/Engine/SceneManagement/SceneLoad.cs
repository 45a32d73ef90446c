// Stand-in for a pending Unity scene load: built at the end of the step once activation is allowed.
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneLoad : AsyncOperation
    {
        internal readonly int buildIndex;
        internal readonly LoadSceneMode mode;

        internal SceneLoad(int buildIndex, LoadSceneMode mode)
        {
            this.buildIndex = buildIndex;
            this.mode = mode;
        }
    }
}
