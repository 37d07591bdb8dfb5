using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Root of the Application scene; it lives as long as the app and hands the device's back key
	/// to the back-button handlers.
	/// </summary>
	public class ApplicationRoot : SceneRoot
	{
		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				BackButtonHandler.HandleBackButton();
			}
		}
	}
}
