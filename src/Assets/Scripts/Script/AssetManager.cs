/*
 * Keeps a cache of asset bundles, keyed by name and read from the Android folder under streaming
 * assets. Awake must run first, since it creates the cache and sets the base path. The coroutine
 * then requests path/bundleName.ab and stores the bundle, and it retries every 0.02 s until that
 * name is in the cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载AB包资源
/// </summary>
public class AssetManager : MonoSingleton<AssetManager>
{
    public string path;

    Dictionary<string, AssetBundle> loadedBundleDic;

    private void Awake()
    {
        loadedBundleDic = new Dictionary<string, AssetBundle>();
        path = Application.streamingAssetsPath + "/Android";
    }

    #region AB包加载方式
    IEnumerator LoadAssetCor<T>(string bundleName, string assetName) where T : Object
    {
        while (!loadedBundleDic.ContainsKey(bundleName))
        {
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(path + "/" + bundleName + ".ab");
            if (request.assetBundle != null)
            {
                AssetBundle ab = request.assetBundle;
                loadedBundleDic.Add(bundleName, ab);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    #endregion 
}
