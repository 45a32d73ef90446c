// Stand-in for UnityEngine.Resources: assets are files under <AppContext.BaseDirectory>/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads only TextAssets from .txt or .json and Sprites from .png under the base directory's
    /// Resources folder; a Sprite is made without reading the .png, and other types give null.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        private static Object Load(string path, Type type)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in new[] { ".txt", ".json" })
                {
                    string file = basePath + extension;
                    if (File.Exists(file))
                    {
                        return Cached(file, () => new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) });
                    }
                }
            }
            if (type.IsAssignableFrom(typeof(Sprite)))
            {
                string file = basePath + ".png";
                if (File.Exists(file))
                {
                    return Cached(file, () => new Sprite { name = Path.GetFileName(path) });
                }
            }
            return null;
        }

        private static Object Cached(string file, Func<Object> create)
        {
            if (cache.TryGetValue(file, out Object asset) && asset != null)
            {
                return asset;
            }
            asset = create();
            cache[file] = asset;
            return asset;
        }
    }
}
