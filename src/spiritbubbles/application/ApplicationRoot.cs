using UnityEngine;
using Alsanor.Services.ErrorAnalytics;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Root of the Application scene; it lives as long as the app, hands the device's back key to
	/// the back-button handlers and hears the exceptions that the engine reports.
	/// </summary>
	public class ApplicationRoot : SceneRoot
	{
		[Inject] public ConfigService _configService { private get; set; }

		public override void OnPostConstruct()
		{
			Application.logMessageReceived += HandleLogMessageReceived;
		}

		void OnDestroy()
		{
			Application.logMessageReceived -= HandleLogMessageReceived;
		}

		/// <summary>
		/// An exception that the error whitelist does not allow puts the next city start in safe
		/// mode, which offers the soft update.
		/// </summary>
		void HandleLogMessageReceived(string condition, string stackTrace, LogType type)
		{
			if (type == LogType.Exception && !_configService.GetConfig<ErrorWhitelistConfig>().IsErrorWhitelisted(ParsedException.FromLog(condition, stackTrace)))
			{
				LocalHistory.Instance.isInSafeModeAfterError = true;
				LocalHistory.Save();
			}
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				BackButtonHandler.HandleBackButton();
			}
		}
	}
}
