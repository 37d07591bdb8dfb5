using System.Collections;
using Alsanor.Backend;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Asks the backend for the configs and switches to them, unless a fetch succeeded a short
	/// while ago. If the backend does not answer with configs, the ones in use stay.
	/// </summary>
	public class ConfigServiceSwitchAndFetchCommand : AsyncCommand
	{
		[Inject] public ConfigService _configService { private get; set; }

		protected override IEnumerator Run()
		{
			if (!_configService.IsFetchDue())
			{
				yield break;
			}
			SbsServer.ConfigRequest request = SbsServer.RequestConfig();
			yield return request;
			if (request.error != null)
			{
				SBDebug.LogWarning("Config fetch failed, the configs in use stay", request.error);
				yield break;
			}
			_configService.SwitchToFetched(request.text);
		}
	}
}
