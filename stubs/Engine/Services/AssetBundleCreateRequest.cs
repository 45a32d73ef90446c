// Stand-in for UnityEngine.AssetBundleCreateRequest (done at once).
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            progress = 1f;
            done = true;
        }

        public AssetBundle assetBundle { get; }
    }
}
