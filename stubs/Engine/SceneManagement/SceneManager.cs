// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are builders the host registers.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            SceneLoad load = new SceneLoad(sceneBuildIndex, mode);
            load.progress = 0.9f;
            World.sceneLoads.Add(load);
            return load;
        }
    }
}
