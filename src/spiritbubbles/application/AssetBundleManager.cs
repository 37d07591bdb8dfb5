/*
 * Keeps one load operation per asset bundle name, so repeated or overlapping requests share a
 * single load. It also releases bundles on request. Callers get the manager through Instance and
 * call LoadAssetBundle. They then yield on the returned operation's Await, read its assetBundle,
 * and finally call Unload with the same name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class AssetBundleManager : MonoBehaviour
    {
        public static AssetBundleManager Instance
        {
            get {
                // Searches the scenes on every access. If no manager exists, it creates a
                // GameObject kept across scene loads. That object's Awake sets up the runner and
                // the version code before Instance returns.
                var instance = FindObjectOfType<AssetBundleManager>();
                if (instance == null)
                {
                    var go = new GameObject("AssetBundleManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<AssetBundleManager>();
                }
                return instance;
            }
        }

        Dictionary<string, AssetBundleLoadOperation> _assetBundleLoadOperations = new Dictionary<string, AssetBundleLoadOperation>();

        CoroutineRunner _coroutineRunner;
        int _applicationVersionCode;

        void Awake()
        {
            _coroutineRunner = gameObject.AddComponent<CoroutineRunner>();
            // This number is handed to every load operation as the version for
            // LoadFromCacheOrDownload.
            _applicationVersionCode = Versioning.Version.Load().GetAsNumber();
        }

        public AssetBundleLoadOperation LoadAssetBundle(string assetBundleName)
        {
            // A name already present returns the stored operation, whether finished or still
            // running. Only Unload clears the entry.
            if (_assetBundleLoadOperations.ContainsKey(assetBundleName))
            {
                return _assetBundleLoadOperations[assetBundleName];
            }
            else
            {
                var op = new AssetBundleLoadOperation(_coroutineRunner, assetBundleName, _applicationVersionCode);
                _assetBundleLoadOperations[assetBundleName] = op;
                return op;
            }
        }

        public void Unload(string assetBundleName, bool unloadAllLoadedObjects)
        {
            if (_assetBundleLoadOperations.ContainsKey(assetBundleName))
            {
                var op = _assetBundleLoadOperations[assetBundleName];
                // Removing the entry means the next request starts a fresh load.
                // unloadAllLoadedObjects decides whether assets already taken from the bundle are
                // destroyed too. A load that failed or has not finished holds no bundle yet.
                if (op.assetBundle != null)
                    op.assetBundle.Unload(unloadAllLoadedObjects);
                _assetBundleLoadOperations.Remove(assetBundleName);
            }
            else
            {
                // Unloading a name that is absent or was already unloaded only logs an error.
                SBDebug.LogError("Don't have asset bundle loaded", assetBundleName);
            }
        }
    }
}
