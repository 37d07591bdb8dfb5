/*
 * Loads the city config from its asset bundle when Await is called, then releases the bundle.
 * GetResult stays null until the coroutine returned by Await finishes.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    public class LoadCityConfigOperation : IAssetLoadOperation<CityConfig>
    {
        private CityConfig _result;
        private string _cityId;
        private string _levelName;

        CoroutineRunner _coroutineRunner;

        public LoadCityConfigOperation(CoroutineRunner coroutineRunner, string cityId)
        {
            _coroutineRunner = coroutineRunner;
            _cityId = cityId;
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            var assetBundleName = AssetBundleNaming.CityConfigAssetBundle(_cityId);
            var assetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(assetBundleName);
            yield return assetBundleLoadOperation.Await();

            var allCityConfigs = assetBundleLoadOperation.assetBundle.LoadAllAssets<CityConfigWrapper>();
            // Expects at least one CityConfigWrapper in the bundle and reads only the first.
            var firstAndOnlyCityConfig = allCityConfigs[0];
            _result = firstAndOnlyCityConfig.config;

            // Passing true also destroys objects loaded from the bundle, such as the wrapper; the
            // config was read from the wrapper before this.
            AssetBundleManager.Instance.Unload(assetBundleName, true);
        }

        public CityConfig GetResult()
        {
            return _result;
        }
    }
}
