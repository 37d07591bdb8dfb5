/*
 * Holds the content listing and the loader for the currently selected city. Init must run before
 * SelectCity. Both getters return null before the first SelectCity call.
 */
using System.Collections;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class ContentService
    {
        private IContentListing _contentListing;
        private ICityContentListing _currentCityContentListing;
        private IContentLoader _contentLoader;

        [Inject]
        public ConfigService _configService { private get; set; }
        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }

        public void Init()
        {
            SetupContentListing();
        }

        private void SetupContentListing()
        {
            _contentListing = Resources.Load<ContentListingWrapper>("ContentListing").contentListing;
        }

        public Coroutine SelectCity(string cityId)
        {
            return _coroutineRunner.StartRoutine(SelectCityRoutine(cityId));
        }

        IEnumerator SelectCityRoutine(string cityId)
        {
            // This is null when the id is not in the listing; the loader is still created in that
            // case.
            _currentCityContentListing = _contentListing.GetCityContentById(cityId);

            var assetBundleCacheSize = _configService.GetConfig<GeneralConfig>().assetBundleCacheSize;
            // Each call builds a new loader and drops the previous one. Callers should yield on
            // the returned coroutine before using the loader's GetCityConfig.
            _contentLoader = new ContentLoader(_coroutineRunner, cityId, assetBundleCacheSize);
            yield return _contentLoader.Setup();
        }

        public ICityContentListing GetCurrentCityContent()
        {
            return _currentCityContentListing;
        }

        public IContentLoader GetCurrentCityContentLoader()
        {
            return _contentLoader;
        }
    }
}
