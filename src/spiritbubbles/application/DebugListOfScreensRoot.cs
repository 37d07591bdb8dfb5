/*
 * Debug screen that shows one button for each non-public Dialog_ method and runs that method when
 * the button is pressed, opening a dialog, a scene or the error overlay. OnPostConstruct finds
 * these methods by reflection, so a new Dialog_ method gets its button without further wiring. The
 * close button dismisses the screen.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Alsanor.Services.ErrorAnalytics;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using Object = UnityEngine.Object;

namespace alsanor.spiritbubbles.application
{
	public class DebugListOfScreensRoot : ModalSceneRoot
	{
		public Button closeButton;
		public VerticalLayoutGroup content;
		public Button buttonPrefab;

		[Inject] public CommandFactory _commandFactory { private get; set; }

		void Dialog_Quit()
		{
			_commandFactory.Get<ShowModalDialogCommand<QuitDialogRoot, QuitDialogRoot.UserAction>>().ExecuteAsync();
		}

		void Dialog_PurchaseSuccessful()
		{
			_commandFactory.Get<ShowModalDialogCommand<PurchaseSuccessfulRoot>>().ExecuteAsync();
		}

		void Dialog_PurchaseFailed()
		{
			_commandFactory.Get<ShowModalDialogCommand<PurchaseFailedRoot>>().ExecuteAsync();
		}

		void Dialog_ForceUpdate()
		{
			SceneManager.LoadScene("ForceUpdate");
		}

		void Dialog_SoftUpdate()
		{
			_commandFactory.Get<ShowModalDialogCommand<SoftUpdateRoot>>().ExecuteAsync();
		}

		void Dialog_Error()
		{
			// Builds a sample exception with fixed text so the error overlay can be shown without
			// a real failure.
			var exception = new ParsedException();
			exception.errorClass = "errorClass";
			exception.errorMessage = "errorMessage";
			exception.stackTrace = "stack\ntrace\n...";
			ErrorOverlay.ShowException(exception);
		}

		void Dialog_EndOfContent()
		{
			_commandFactory.Get<ShowModalDialogCommand<EndOfContentDialogRoot>>().ExecuteAsync();
		}

		public override void OnPostConstruct()
		{
			closeButton.onClick.AddListener(() =>
			{
				Dismiss();
			});

			// Only non-public instance methods are scanned, and the Dialog_ name prefix then
			// selects which ones become buttons.
			MethodInfo[] methodInfos = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < methodInfos.Length; i++)
			{
				MethodInfo methodInfo = methodInfos[i];
				if (methodInfo.Name.StartsWith("Dialog_"))
				{
					Button button = Object.Instantiate(buttonPrefab);
					button.transform.SetParent(content.transform, false);
					// The lambda captures the methodInfo declared inside the loop, so each button
					// invokes its own method. The methods take no arguments, hence the empty
					// array.
					button.onClick.AddListener(() =>
					{
						methodInfo.Invoke(this, new object[] { });
					});
					
					// The label is the method name without the prefix, so Dialog_PurchaseFailed
					// shows PurchaseFailed.
					button.GetComponentInChildren<Text>().text = methodInfo.Name.Replace("Dialog_", string.Empty);
				}
			}
			
			// The template stays in the hierarchy but is hidden. The clones made before this line
			// remain visible.
			buttonPrefab.gameObject.SetActive(false);
		}
	}
}
