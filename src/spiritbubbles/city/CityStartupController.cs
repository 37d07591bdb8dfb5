/*
 * Runs the city loading sequence as one coroutine on the shared runner. It resolves the player's
 * current city, selects its content and loads config, overlays, music and background. It then sets
 * up the engine, clears the loading screen and shows gameplay results. Each yielded step finishes
 * before the next begins, so the order below is the dependency order.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CityStartupController : BaseCommandController
    {

        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public ContentService _contentService { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }

        [Inject] public ICityEngine _cityEngine { private get; set; }

        public Coroutine Setup(GameplayResultsParameters gameplayResultsParameters)
        {
            return _coroutineRunner.StartRoutine(SetupRoutine(gameplayResultsParameters));
        }

        IEnumerator SetupRoutine(GameplayResultsParameters gameplayResultsParameters)
        {
            // Progress stores a city index; the world config maps it to the city id that content
            // selection needs.
            int currentCityIndex = _userDataModel.progress.currentCity;
            WorldConfig worldConfig = _configService.GetConfig<WorldConfig>();
            WorldCityConfig currentCityConfig = worldConfig.GetWorldCityConfigByIndex(currentCityIndex);
            string cityId = currentCityConfig.cityId;

            // Content for this city must be selected before its config is loaded on the next line.
            yield return _contentService.SelectCity(cityId);

            // Runs synchronously, with no yield.
            _commandFactory.Get<LoadCityConfigAndSetupMetagameCommand>().Execute();

            // Overlay scenes are loaded additively, one after the other, before the background.
            yield return _commandFactory.Get<LoadSceneAdditiveCommand<ResourceBarRoot>>().ExecuteAsync();
            yield return _commandFactory.Get<LoadSceneAdditiveCommand<FlyingIconOverlayRoot>>().ExecuteAsync();
            PlaySoundCommand.Data musicConfiguration = new PlaySoundCommand.Data().ConfigureAsMusic(Sounds.Music.MAIN_THEME, 0.3f);
            _commandFactory.Get<PlaySoundCommand>().Execute(musicConfiguration);
            yield return _commandFactory.Get<LoadCityBackgroundCommand>().ExecuteAsync();
            _commandFactory.Get<SetupCityEngineCommand>().Execute();
            // The loading screen is hidden and the 100% funnel step tracked only after the engine
            // is set up.
            _commandFactory.Get<HideLoadingScreenCommand>().Execute();
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.loading_100);
            yield return _commandFactory.Get<ShowGameplayResultsCommand>().ExecuteAsync(gameplayResultsParameters);
            // The flag is cleared and saved only after the soft update check completes; if the
            // routine stops earlier, the flag survives and the check repeats on the next start.
            if (LocalHistory.Instance.isInSafeModeAfterError)
            {
                SBDebug.AddBreadcrumb("In safe mode");
                yield return _commandFactory.Get<CheckSoftUpdateCommand>().ExecuteAsync();
                LocalHistory.Instance.isInSafeModeAfterError = false;
                LocalHistory.Save();
            }

            ShowMetagameTutorialCommand showMetaGameTutorialCommand = _commandFactory.Get<ShowMetagameTutorialCommand>();
            yield return showMetaGameTutorialCommand.ExecuteAsync();

            // Focusing on the next level is skipped whenever the metagame tutorial was shown.
            if (!showMetaGameTutorialCommand.DidShowTutorial)
            {
                yield return _commandFactory.Get<FocusOnNextLevelCommand>().ExecuteAsync(gameplayResultsParameters);
            }
        }

        protected override void OnPostConstruct()
        {
        }

        protected override void OnDeconstruct()
        {
        }
    }
}
