/*
 * Relays the package buttons and the cancel button to the panel's own signals. Awake subscribes to
 * each button, Configure hands package i to button i, and a press re-dispatches either the chosen
 * package or a cancel.
 */
using UnityEngine.UI;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExtraShotsPanel : MonoBehaviour
	{
		public ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig> packageSelectedSignal = new ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig>();
		public ButtonSignal cancelSignal = new ButtonSignal();

		public ExtraShotsPackageButton[] packageButtons;
		public Button cancelButton;

        private void Awake()
        {
	        for (int i = 0; i < packageButtons.Length; i++)
	        {
		        packageButtons[i].pressedSignal.AddListener(HandlePackageButtonPressed);
	        }

	        cancelButton.onClick.AddListener(HandleCancelButtonPressed);
        }

        public void Configure(GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig panelConfig)
        {
	        for (int i = 0; i < packageButtons.Length; i++)
	        {
		        // Button i gets packages[i], so the config needs at least one package per button;
		        // any extra packages are ignored.
		        packageButtons[i].Configure(panelConfig.packages[i]);
	        }
        }

        private void HandlePackageButtonPressed(GameplayExtraShotsDialogRoot.PackageConfig packageConfig)
        {
	        packageSelectedSignal.Dispatch(packageConfig);
        }

        private void HandleCancelButtonPressed()
        {
	        cancelSignal.Dispatch();
        }
	}
}
