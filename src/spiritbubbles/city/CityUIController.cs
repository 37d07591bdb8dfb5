/*
 * Reacts to the city's UI signals and the device back button. Settings and debug presses open
 * modal dialogs on the shared coroutine runner, and the world button dispatches a world load
 * signal. Listeners and the back-button registration are added in OnPostConstruct and undone in
 * OnDeconstruct. While registered, a back press offers a quit dialog.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using UnityApplication = UnityEngine.Application;

namespace alsanor.spiritbubbles.city
{
    public class CityUIController : BaseCommandController, IBackButtonHandler
    {
        [Inject] public CitySignals _citySignals { private get; set; }
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public ApplicationSignals _applicationSignals { private get; set; }

        protected override void OnPostConstruct()
        {
            _citySignals.fromUI.settingsButtonPressedSignal.AddListener(HandleSettingsButtonPressed);
            _citySignals.fromUI.debugButtonPressedSignal.AddListener(HandleDebugButtonPressed);
            _citySignals.fromUI.worldButtonPressedSignal.AddListener(HandleWorldButtonPressed);
            // Pushed onto a handler stack and popped in OnDeconstruct, so back presses reach this
            // controller while it is registered.
            BackButtonHandler.PushBackButtonHandler(this);
        }

        protected override void OnDeconstruct()
        {
            _citySignals.fromUI.settingsButtonPressedSignal.RemoveListener(HandleSettingsButtonPressed);
            _citySignals.fromUI.debugButtonPressedSignal.RemoveListener(HandleDebugButtonPressed);
            _citySignals.fromUI.worldButtonPressedSignal.RemoveListener(HandleWorldButtonPressed);
            BackButtonHandler.PopBackButtonHandler(this);
        }

        void HandleSettingsButtonPressed()
        {
            // Each press starts a separate routine on the shared runner rather than on this
            // controller.
            _coroutineRunner.StartRoutine(ShowSettingsRoutine());
        }

        IEnumerator ShowSettingsRoutine()
        {
            yield return _commandFactory.Get<ShowModalDialogCommand<MapSettingsDialogRoot>>().ExecuteAsync();
        }

        void HandleDebugButtonPressed()
        {
            _coroutineRunner.StartRoutine(ShowDebugOptions());
        }

        IEnumerator ShowDebugOptions()
        {
            yield return _commandFactory.Get<ShowModalDialogCommand<DebugOptionsRoot>>().ExecuteAsync();
        }

        void HandleWorldButtonPressed()
        {
            _applicationSignals.loadWorldSignal.Dispatch();
        }

        public void OnBackButton()
        {
            _coroutineRunner.StartRoutine(QuitDialogRoutine());

        }

        private IEnumerator QuitDialogRoutine()
        {
            var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<QuitDialogRoot, QuitDialogRoot.UserAction>>();
            yield return dialogCommand.ExecuteAsync();

            // Only an explicit Quit choice ends the application; any other result just closes the
            // dialog.
            if (dialogCommand.UserAction == QuitDialogRoot.UserAction.Quit)
            {
                UnityApplication.Quit();
            }
        }
    }
}
