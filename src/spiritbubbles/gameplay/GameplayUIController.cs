/*
 * Opens the gameplay pause dialog when the pause button is pressed or the application goes to the
 * background, running the dialog command in a coroutine on the injected runner. The dialog is
 * skipped while a loading screen is displayed or loaded, or while any modal dialog is already
 * open.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class GameplayUIController : BaseCommandController {

#pragma warning disable 649

        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }
        [Inject] public ModalDialogModel _modalDialogModel { private get; set; }

        #pragma warning restore 649

        #region Init

        protected override void OnPostConstruct() {
            _gameplayUISignals.fromUI.pauseButtonPressed.AddListener(HandlePauseButtonPressed);
            _updateEngine.ApplicationPauseSignal.AddListener(HandleApplicationPause);
        }

        /// <summary>
        /// Removes the same handlers that OnPostConstruct added, so the controller stops reacting
        /// once it is deconstructed.
        /// </summary>
        protected override void OnDeconstruct() {
            _gameplayUISignals.fromUI.pauseButtonPressed.RemoveListener(HandlePauseButtonPressed);
            _updateEngine.ApplicationPauseSignal.RemoveListener(HandleApplicationPause);
        }

        #endregion

        #region Pause Dialog

        private void HandlePauseButtonPressed() {
            _coroutineRunner.StartRoutine(PauseDialogCoroutine());
        }

        /// <summary>
        /// Going to the background opens the pause dialog as the pause button does.
        /// </summary>
        private void HandleApplicationPause(bool isPaused) {
            // Resuming, which arrives as false, changes nothing here.
            if (isPaused) {
                HandlePauseButtonPressed();
            }
        }

        private IEnumerator PauseDialogCoroutine() {
            if (!LoadingRoot.IsBeingDisplayedOrLoaded()) {
                // A non-empty dialog stack means a dialog is already up, such as an open pause
                // dialog, so a second press or a background event opens nothing.
                if (_modalDialogModel.dialogStack.Count == 0) {
                    yield return _commandFactory.Get<ShowGameplayPauseDialogCommand>().ExecuteAsync();
                }
            }

        }

        #endregion

    }
}
