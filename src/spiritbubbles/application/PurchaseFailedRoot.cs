using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Purchase failure notice; it can be closed only with its button.
	/// </summary>
	public class PurchaseFailedRoot : AnimatedModalSceneRoot
	{
		public Button dismissButton;

		public override void OnPostConstruct()
		{
			this.dismissButton.onClick.AddListener(HandleCloseButton);
		}

		protected override bool HandleBackButton()
		{
			// Returning false means the back button is not handled and does not close this dialog.
			return false; //going back not responded for this dialogue as it is SYSTEM importance
		}

		private void HandleCloseButton()
		{
			this.Dismiss();
		}
	}
}
