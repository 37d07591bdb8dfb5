/*
 * Fetches one level's config from the bundle named by city and level, loading that bundle only
 * once Await runs. Each Await call runs the whole routine again. GetResult stays null until a run
 * completes.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    public class LoadLevelConfigOperation : IAssetLoadOperation<LevelConfig>
    {
        private LevelConfig _result;
        private string _cityId;
        private string _levelName;

        CoroutineRunner _coroutineRunner;

        public LoadLevelConfigOperation(CoroutineRunner coroutineRunner, string cityId, string levelName)
        {
            _coroutineRunner = coroutineRunner;
            _cityId = cityId;
            _levelName = levelName;
        }

        public Coroutine Await()
        {
            return _coroutineRunner.StartRoutine(AwaitRoutine());
        }

        IEnumerator AwaitRoutine()
        {
            // For city "Old Town" and level "Level 3" the name is "old_town__lvl_level_3".
            var levelAssetBundleName = AssetBundleNaming.LevelAssetBundle(_cityId, _levelName);
            var assetBundleLoadOperation = AssetBundleManager.Instance.LoadAssetBundle(levelAssetBundleName);
            yield return assetBundleLoadOperation.Await();

            var allLevels = assetBundleLoadOperation.assetBundle.LoadAllAssets<LevelConfigWrapper>(); 
            // Only the first LevelConfigWrapper in the bundle is used.
            var firstAndOnlyLevel = allLevels[0];
            _result = firstAndOnlyLevel.levelConfig;

            // The bundle entry is removed, so a later load of this level starts a new
            // LoadFromCacheOrDownload.
            AssetBundleManager.Instance.Unload(levelAssetBundleName, true);
        }

        public LevelConfig GetResult()
        {
            return _result;
        }
    }
}
