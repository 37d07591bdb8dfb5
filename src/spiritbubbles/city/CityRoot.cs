/*
 * Scene root of the city screen. It turns its three buttons into UI signals and hides the world
 * and debug buttons outside the local environment. When the helpshift flag is set, it polls the
 * notification count every frame to toggle a badge. Setup hands startup to CityStartupController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CityRoot : SceneRoot
    {
        [Inject] public CityStartupController _cityController { private get; set; }
        [Inject] public IHelpshiftService _helpshiftService { private get; set; }

        public Coroutine Setup(GameplayResultsParameters gameplayResultsParameters)
        {
            // Returning the coroutine lets the caller yield until the whole startup sequence
            // finishes.
            return _cityController.Setup(gameplayResultsParameters);
        }

        [Inject] public CitySignals _citySignals { private get; set; }
        
        public Button settingsButton;
        public Button worldButton;
        public Button debugOptionsButton;
        public Image notificationBadge = null;

        public override void OnPostConstruct()
        {
            settingsButton.onClick.AddListener(HandleSettingsButtonPressed);
            debugOptionsButton.onClick.AddListener(HandleDebugOptionsPressed);
            worldButton.onClick.AddListener(HandleWorldButtonPressed);

            // Listeners were already attached above; outside local the buttons are only hidden,
            // not unwired.
            if (SbsEnvironment.CurrentEnvironment != SbsEnvironment.Environment.local)
            {
                worldButton.gameObject.SetActive(false);
                debugOptionsButton.gameObject.SetActive(false);
            }

            // Hidden up front, so the badge stays off whenever the helpshift flag is false.
            notificationBadge.gameObject.SetActive(false);

            if (FeatureFlagsContainer.Instance.helpshift)
            {
                StartCoroutine(UpdateNotificationBadge());
            }
        }

        void HandleSettingsButtonPressed()
        {
            _citySignals.fromUI.settingsButtonPressedSignal.Dispatch();
        }

        void HandleDebugOptionsPressed()
        {
            _citySignals.fromUI.debugButtonPressedSignal.Dispatch();
        }

        void HandleWorldButtonPressed()
        {
            _citySignals.fromUI.worldButtonPressedSignal.Dispatch();
        }

        IEnumerator UpdateNotificationBadge()
        {
            // Runs once per frame for as long as this behaviour keeps running coroutines; it has
            // no exit of its own.
            while (true)
            {
                notificationBadge.gameObject.SetActive(_helpshiftService.GetNotificationCount() > 0);
                yield return null;
            }
        }
    }
}
