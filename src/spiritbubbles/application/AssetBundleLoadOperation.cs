using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class AssetBundleLoadOperation
    {
        public string assetBundleName;
        public AssetBundle assetBundle = null;

        private int _applicationVersionCode;
        private bool _isDone = false;
        private CoroutineRunner _coroutineRunner;

        public AssetBundleLoadOperation(CoroutineRunner coroutineRunner, string assetBundleName, int applicationVersionCode)
        {
            _coroutineRunner = coroutineRunner;
            this.assetBundleName = assetBundleName;
            _applicationVersionCode = applicationVersionCode;
            _coroutineRunner.StartRoutine(LoadRoutine());
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            while (!_isDone)
                yield return null;
        }

        private string GetStreamingAssetsPath()
        {
#if UNITY_EDITOR || UNITY_IOS
            string streamingAssetsPath = Application.streamingAssetsPath;
#elif UNITY_ANDROID
            string streamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets";
#endif
            return streamingAssetsPath;
        }

        IEnumerator LoadRoutine()
        {
            string url = GetStreamingAssetsPath() + "/" + assetBundleName;
            SBDebug.AddBreadcrumb("Load Assetbundle: " + url);

            WWW www = WWW.LoadFromCacheOrDownload (url, _applicationVersionCode);

            yield return www;

            assetBundle = www.assetBundle;
            _isDone = true;
        }
    }
}
