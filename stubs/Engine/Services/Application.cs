// Stand-in for UnityEngine.Application.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Both paths lie under the program's base directory, unlike Unity's platform folders.
    /// </summary>
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }
    }
}
