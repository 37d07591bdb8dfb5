using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.LitJSON;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// An A/B test: the group string holds the key of the chosen group at this test's position.
	/// </summary>
	public class AbTest
	{
		public string name;
		public int position;
		public List<AbTestGroup> groups = new List<AbTestGroup>();
	}

	public class AbTestGroup
	{
		/// <summary>
		/// One character.
		/// </summary>
		public string key;
		public string name;
	}

	/// <summary>
	/// Serves the game's configs. A config file is one JSON object: each config under its class
	/// name, holding that config's fields, and the A/B tests under "abTests". The bundled file is in
	/// use from Init until a fetched one replaces it; a config that the file in use lacks keeps its
	/// code defaults.
	/// </summary>
	public class ConfigService
	{
		public const string BUNDLED_CONFIGS_PATH = "Config/Configs";
		const string AB_TESTS_KEY = "abTests";

		/// <summary>
		/// A successful fetch serves the scene loads of the next five minutes.
		/// </summary>
		const float SECONDS_BETWEEN_FETCHES = 5 * 60;

		static float? _successfulFetchTime;

		LitJson.JsonData _configs;
		readonly Dictionary<Type, IConfig> _configsByType = new Dictionary<Type, IConfig>();

		public void Init()
		{
			TextAsset bundled = Resources.Load<TextAsset>(BUNDLED_CONFIGS_PATH);
			if (bundled == null)
			{
				SBDebug.LogError("ConfigService: the bundled configs are missing", BUNDLED_CONFIGS_PATH);
				return;
			}
			Switch(bundled.text);
		}

		public bool IsSetup()
		{
			return _configs != null;
		}

		public T GetConfig<T>() where T : class, IConfig, new()
		{
			IConfig config;
			if (!_configsByType.TryGetValue(typeof(T), out config))
			{
				config = Read<T>(typeof(T).Name) ?? new T();
				_configsByType[typeof(T)] = config;
			}
			return (T)config;
		}

		public List<AbTest> GetAbTests()
		{
			return Read<List<AbTest>>(AB_TESTS_KEY) ?? new List<AbTest>();
		}

		public bool IsFetchDue()
		{
			float now = Time.realtimeSinceStartup;
			return _successfulFetchTime == null || now < _successfulFetchTime.Value || now - _successfulFetchTime.Value >= SECONDS_BETWEEN_FETCHES;
		}

		/// <summary>
		/// Switches to a config file that the backend answered with, and counts the fetch as
		/// successful if the file could be read.
		/// </summary>
		public void SwitchToFetched(string json)
		{
			if (Switch(json))
			{
				_successfulFetchTime = Time.realtimeSinceStartup;
			}
		}

		/// <summary>
		/// The next fetch goes to the backend however recent the last one was.
		/// </summary>
		public static void ResetSuccessfulFetchTime()
		{
			_successfulFetchTime = null;
		}

		/// <summary>
		/// Text that isn't a JSON object leaves the configs in use as they are.
		/// </summary>
		bool Switch(string json)
		{
			LitJson.JsonData configs;
			try
			{
				configs = LitJson.JsonMapper.ToObject(json);
			}
			catch (Exception e)
			{
				SBDebug.LogError("ConfigService: the configs could not be read", e.Message);
				return false;
			}
			if (configs == null || !configs.IsObject)
			{
				SBDebug.LogError("ConfigService: the configs are not a JSON object");
				return false;
			}
			_configs = configs;
			_configsByType.Clear();
			return true;
		}

		/// <summary>
		/// Null when the configs in use have no such entry or it does not fit T (logged).
		/// </summary>
		T Read<T>(string key) where T : class
		{
			if (_configs == null || !_configs.ContainsKey(key) || _configs[key] == null)
			{
				return null;
			}
			try
			{
				return JsonMapper.ToObject<T>(_configs[key].ToJson());
			}
			catch (Exception e)
			{
				SBDebug.LogError("ConfigService: " + key + " could not be read, its code defaults are used", e.Message);
				return null;
			}
		}
	}
}
