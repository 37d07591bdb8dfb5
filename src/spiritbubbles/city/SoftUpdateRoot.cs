/*
 * Shows a modal dialog that offers the soft update. The update button records a tracking event,
 * opens the current update link and closes the dialog; the dismiss button only closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SoftUpdateRoot : AnimatedUnfoldingModalSceneRoot
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public Button updateButton;
        public Button dismissButton;

        public override void OnPostConstruct()
        {
            // The listeners are attached once, after construction, so each click runs its handler
            // a single time.
            updateButton.onClick.AddListener(HandleUpdateButton);
            dismissButton.onClick.AddListener(HandleDismissButton);
        }

        private void HandleUpdateButton()
        {
            _trackingService.TrackEvent("soft_update_clicked");
            Application.OpenURL(SbsEnvironment.CurrentUpdateURL);
            // The dialog closes right after the link opens, so returning to the game does not show
            // it again.
            Dismiss();
        }

        private void HandleDismissButton()
        {
            Dismiss();
        }
    }
}
