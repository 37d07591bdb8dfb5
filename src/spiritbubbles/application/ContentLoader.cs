/*
 * Loads one city's content from asset bundles: additive scenes, level configs, and the city config
 * cached at setup. ContentService creates one loader per selected city and waits on Setup. Setup
 * loads the city config and configures the asset bundle disk cache. GetCityConfig returns null
 * until that has finished. All loading runs as coroutines on the shared CoroutineRunner.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    public class ContentLoader : IContentLoader
    {
		const string PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED = "ASSET_BUNDLE_LAST_VERSION_CODE_USED";

        private string _cityId;
        private CityConfig _cachedCityConfig;
        private int _assetBundleCacheSize;

        CoroutineRunner _coroutineRunner;

        public ContentLoader(CoroutineRunner coroutineRunner, string cityId, int assetBundleCacheSize)
        {
            _coroutineRunner = coroutineRunner;
            _cityId = cityId;
            _assetBundleCacheSize = assetBundleCacheSize;
        }
        
        public Coroutine LoadCityScene(string sceneId)
        {
            return _coroutineRunner.StartRoutine(LoadCitySceneRoutine(sceneId));
        }

        IEnumerator LoadCitySceneRoutine(string sceneId)
        {
            SBDebug.AddBreadcrumb(string.Format("CityScene {0}:{1}", _cityId, sceneId));

            var sceneAssetBundleName = AssetBundleNaming.SceneAssetBundle(_cityId, sceneId);
            var sceneAssetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(sceneAssetBundleName);
            // The scene bundle and its dependencies bundle are fetched one after the other. Both
            // must be loaded before the scene can be opened by name.
            yield return sceneAssetBundleLoadOperation.Await();

            var sceneDependenciesAssetBundleName = AssetBundleNaming.SceneDependenciesAssetBundle(_cityId, sceneId);
            var sceneAssetBundleDependenciesLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(sceneDependenciesAssetBundleName);
            yield return sceneAssetBundleDependenciesLoadOperation.Await();

            yield return SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Additive);

            // Passing false releases the bundles but leaves objects already loaded from them in
            // place, including the opened scene.
            AssetBundleManager.Instance.Unload(sceneAssetBundleName, false);
            AssetBundleManager.Instance.Unload(sceneDependenciesAssetBundleName, false);
        }

        /// <summary>
        /// The returned operation loads nothing until its Await is called.
        /// </summary>
        public IAssetLoadOperation<LevelConfig> LoadLevelConfig(string levelName)
        {
            return new LoadLevelConfigOperation(_coroutineRunner, _cityId, levelName);
        }

        public Coroutine Setup()
        {
            return _coroutineRunner.StartRoutine(SetupRoutine());
        }

        IEnumerator SetupRoutine()
        {
            // Cache CityConfig because trying to Load it during gameplay causes a crash to the home screen
            // since we are in editor mode, probably becuase we are trying to load the asset bundle twice at the same time.
            var loadCityConfigOperation = new LoadCityConfigOperation(_coroutineRunner, _cityId);
            yield return loadCityConfigOperation.Await();
            _cachedCityConfig = loadCityConfigOperation.GetResult();

            SetupAssetBundleCaching();
        }

        public CityConfig GetCityConfig()
        {
            return _cachedCityConfig;
        }

        private void SetupAssetBundleCaching()
        {
            // GetInt returns 0 when the key is missing, so the first run with any positive version
            // code clears the cache. With a stored 120 and a current 121, the cache is cleared and
            // 121 is saved. With equal codes nothing changes.
            var lastVersionCodeUsed = PlayerPrefs.GetInt(PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED);
            var versionCode = Versioning.Version.Load().GetAsNumber();
			if(versionCode > lastVersionCodeUsed)
			{
			    Caching.CleanCache();
				PlayerPrefs.SetInt(PLAYER_PREFS_ASSET_BUNDLE_LAST_VERSION_CODE_USED, versionCode);
				PlayerPrefs.Save();
				SBDebug.AddBreadcrumb("Cleaning asset bundle cache");
			}

			// Applied on every setup, whether or not the cache was just cleared.
			Caching.maximumAvailableDiskSpace = _assetBundleCacheSize;
		}
    }
}
