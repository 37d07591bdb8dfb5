/*
 * Reads build metadata from the JSON text resource Config/BuildInfo and formats it as display
 * strings. When the asset is absent, Load returns a default struct, and AsInfoString treats its
 * null bundleIdentifer as the sign that no build info exists. Each formatting call reloads the
 * asset, so AsInfoString reads it twice.
 */
using System;
using Alsanor.Foundation.Json;
using Alsanor.LitJSON;

using UnityEngine;

namespace Versioning
{
	public struct BuildInfo
	{
		const string FILE_NAME = "Config/BuildInfo";

		public string bundleIdentifer;
		public int androidVersionCode;
		public string iOSBuildNumber;
		public string googleAnalyticsId;
		public string resolutionOfBundledContent;
		public DateTime buildDate;
		public static BuildInfo Load()
		{
			TextAsset asset = Resources.Load<TextAsset>(FILE_NAME);
			// This uses Unity's object truth test, so a missing asset takes the default path
			// instead of reaching the JSON parser.
			if (!asset)
			{
				return new BuildInfo();
			}

			return JsonMapper.ToObject<BuildInfo>(asset.text);
		}

		public static void Save(BuildInfo buildInfo)
		{
		}

		public static string AsInfoString()
		{
			BuildInfo info = BuildInfo.Load();
			string text = String.Empty;
			
			if (info.bundleIdentifer == null)
			{
				text = "No valid build info";
			}
			else
			{
				text = info.bundleIdentifer + "\n" + AsPlayerInfoString();
			}
			
			return text;
		}

		public static string AsPlayerInfoString()
		{
			BuildInfo info = BuildInfo.Load();
			string text = String.Empty;
			// An empty iOS build number selects the Android form. Example: version "1.2", code 5,
			// resolution "hd" gives "1.2\n(5-hd)", and the build date is appended on a new line
			// below it.
			if (string.IsNullOrEmpty(info.iOSBuildNumber))
			{
				text = string.Format("{0}\n({1}-{2})", Version.Load().ToString(), info.androidVersionCode.ToString(), info.resolutionOfBundledContent);
			}
			else
			{
				text = info.iOSBuildNumber;
			}
			return string.Format("{0}\n{1}", text, info.buildDate);
		}
	}
}
