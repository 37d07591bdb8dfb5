/*
 * Asks whether to quit and returns the choice as a UserAction result. The quit button gives Quit,
 * while the close button and the back button both give Back.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class QuitDialogRoot : AnimatedUnfoldingModalSceneRoot<QuitDialogRoot.UserAction>
    {
        public Button closeButton;
        public Button quitButton;

        public override void OnPostConstruct()
        {
            closeButton.onClick.AddListener(HandleCloseButton);
            quitButton.onClick.AddListener(HandleQuitButton);
        }

        private void HandleQuitButton()
        {
            Dismiss(UserAction.Quit);
        }

        private void HandleCloseButton()
        {
            Dismiss(UserAction.Back);
        }

        /// <summary>
        /// The back button goes through the same path as the close button, so both produce Back.
        /// </summary>
        protected override bool HandleBackButton()
        {
            HandleCloseButton();
            // This is such that the status bar doesn't close as well
            return true;
        }

        public enum UserAction
        {
            Back,
            Quit
        }
    }
}
