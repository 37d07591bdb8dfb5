/*
 * Picks at most one metagame tutorial and runs it. Run first lets CI builds unlock features, then
 * walks a fixed priority list. The first rule whose node is unlocked while its feature is still
 * locked decides the tutorial, and later rules are not checked. TutorialRoutine maps that feature
 * to its tutorial command, waits for it and logs breadcrumbs before and after. DidShowTutorial is
 * set only after a chosen tutorial has run to its end.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using System.Collections;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city
{
    public class ShowMetagameTutorialCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }
        
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        /// <summary>
        /// Stays false when no rule matched. Callers can read it after the coroutine finishes.
        /// </summary>
        public bool DidShowTutorial { get; private set; }

        protected override IEnumerator Run()
        {
            CI_SkipTutorials();

            var featureToShowTutorialFor = GameFeatureType.None;

            // Order matters. With levels (1,1,1) and (1,1,5) both unlocked and neither CityMap nor
            // ResourceCollection unlocked, only the CityMap tutorial runs on this call.
            // ResourceCollection can be chosen on a later call, once CityMap is unlocked.
            if (_cityModel.IsLevelUnlocked(new NodePath(1, 1, 1))
                && !_cityModel.IsFeatureUnlocked(GameFeatureType.CityMap))
            {
                featureToShowTutorialFor = GameFeatureType.CityMap;
            }
            else if (_cityModel.IsLevelUnlocked(new NodePath(1, 1, 5))
                     && !_cityModel.IsFeatureUnlocked(GameFeatureType.ResourceCollection))
            {
                featureToShowTutorialFor = GameFeatureType.ResourceCollection;
            }
            else if (_cityModel.IsBuildingUnlocked(new NodePath(1, 1, 8)) &&
                     (!_cityModel.IsFeatureUnlocked(GameFeatureType.ConstructionSites)
                      || !_cityModel.IsFeatureUnlocked(GameFeatureType.Restaurants)
                      || !_cityModel.IsFeatureUnlocked(GameFeatureType.MultipleTiers)))
            {
                featureToShowTutorialFor = GameFeatureType.ConstructionSites;
            }
            else if (_cityModel.IsBuildingUnlocked(new NodePath(1, 1, 10))
                     && !_cityModel.IsFeatureUnlocked(GameFeatureType.Traders))
            {
                featureToShowTutorialFor = GameFeatureType.Traders;
            }
            else if (_cityModel.IsBuildingUnlocked(new NodePath(1, 1, 12))
                     && !_cityModel.IsFeatureUnlocked(GameFeatureType.Monuments))
            {
                featureToShowTutorialFor = GameFeatureType.Monuments;
            }
            else if (_cityModel.IsBuildingUnlocked(new NodePath(1, 1, 18))
                     && !_cityModel.IsFeatureUnlocked(GameFeatureType.Factories))
            {
                featureToShowTutorialFor = GameFeatureType.Factories;
            }

            // None means no rule matched, so nothing runs and DidShowTutorial keeps its value.
            if (featureToShowTutorialFor != GameFeatureType.None)
            {
                yield return StartCoroutine(TutorialRoutine(featureToShowTutorialFor));
                DidShowTutorial = true;
            }
        }

        private IEnumerator TutorialRoutine(GameFeatureType feature)
        {
            SBDebug.AddBreadcrumb("Starting tutorial for feature: " + feature);

            switch (feature)
            {
                case GameFeatureType.CityMap:
                    yield return _commandFactory.Get<LaunchLevelFromMapTutorialCommand>().ExecuteAsync();
                    break;
                case GameFeatureType.ResourceCollection:
                    yield return _commandFactory.Get<ResourceCollectionTutorialCommand>().ExecuteAsync();
                    break;
                case GameFeatureType.ConstructionSites:
                    yield return _commandFactory.Get<ConstructionSitesAndMultipleTiersTutorialCommand>()
                        .ExecuteAsync();
                    break;
                case GameFeatureType.Traders:
                    yield return _commandFactory.Get<TradersTutorialCommand>().ExecuteAsync();
                    break;
                case GameFeatureType.Monuments:
                    yield return _commandFactory.Get<MonumentsTutorialCommand>().ExecuteAsync();
                    break;
                case GameFeatureType.Factories:
                    yield return _commandFactory.Get<FactoriesTutorialCommand>().ExecuteAsync();
                    break;
                // Reached only for a feature without a case. Run passes only the six handled
                // values, so this branch just logs an error and the routine still ends with its
                // closing breadcrumb.
                default:
                    SBDebug.LogError("Trying to trigger tutorial for unknown feature: " + feature);
                    break;
            }

            SBDebug.AddBreadcrumb("Finished tutorial for feature: " + feature);
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method unless SPIRIT_BUBBLES_CI is
        /// defined. In such builds, with skipMetagameTutorials set, every value EnumUtils returns
        /// for GameFeatureType is passed to UnlockGameFeatureCommand, which saves only for features
        /// that were still locked.
        /// </summary>
        [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
        private void CI_SkipTutorials()
        {
            if (!DebugOptions.Instance.skipMetagameTutorials)
                return;

            var allFeatures = EnumUtils.GetValues<GameFeatureType>();
            foreach (var feature in allFeatures)
                _commandFactory.Get<UnlockGameFeatureCommand>().Execute(feature);
        }
    }
}
