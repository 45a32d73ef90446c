// Stand-in for UnityEngine.AssetBundle: a bundle is a folder of that name holding its assets as files.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, a bundle is a plain folder rather than an archive, and LoadAsset finds only
    /// TextAssets from .txt or .json files, giving null for any other type. UnloadAllAssetBundles
    /// only forgets the loaded folders and ignores its argument.
    /// </summary>
    public class AssetBundle : Object
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();

        private readonly string folder;

        private AssetBundle(string folder)
        {
            this.folder = folder;
            name = Path.GetFileName(folder);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            string folder = Path.GetFullPath(path);
            AssetBundle bundle = null;
            if (!Directory.Exists(folder))
            {
                Debug.LogError("Unable to open archive file: " + path);
            }
            else if (loaded.Contains(folder))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
            }
            else
            {
                loaded.Add(folder);
                bundle = new AssetBundle(folder);
            }
            return new AssetBundleCreateRequest(bundle);
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            loaded.Clear();
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        private Object LoadAsset(string assetName, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            foreach (string extension in new[] { ".txt", ".json" })
            {
                string file = Path.Combine(folder, assetName + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = assetName };
                }
            }
            return null;
        }

        internal static void Clear()
        {
            loaded.Clear();
        }
    }
}
