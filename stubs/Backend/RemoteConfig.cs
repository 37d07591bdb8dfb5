// Stand-in for the maker's backend server (SBS): remote config. It answers with the game's bundled config file
// (Resources/Config/Configs), read when the answer comes, a frame after the request as an answer over the network would.
using UnityEngine;

namespace Alsanor.Backend
{
	public static partial class SbsServer
	{
		const string CONFIG_RESOURCE = "Config/Configs";

		public static ConfigRequest RequestConfig()
		{
			return new ConfigRequest();
		}

		// A coroutine yields on it until the answer is there.
		public class ConfigRequest : CustomYieldInstruction
		{
			readonly int _requestFrame = Time.frameCount;
			bool _answered;

			// The config file's text; null when the server has none, and then error says why.
			public string text { get; private set; }
			public string error { get; private set; }

			public override bool keepWaiting
			{
				get
				{
					if (!_answered && Time.frameCount > _requestFrame)
						Answer();
					return !_answered;
				}
			}

			void Answer()
			{
				_answered = true;
				var file = Resources.Load<TextAsset>(CONFIG_RESOURCE);
				if (file == null)
					error = "the server has no config for this app";
				else
					text = file.text;
				Debug.Log("SBS: config request answered" + (error == null ? "" : ": " + error));
			}
		}
	}
}
