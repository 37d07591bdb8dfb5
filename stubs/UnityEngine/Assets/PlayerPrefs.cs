// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		// Values are int or string; loaded on first use and again when the data folder moves or the player resets.
		static Dictionary<string, object> s_values;
		static string s_file;

		static PlayerPrefs()
		{
			Player.s_onReset += () => s_values = null;
		}

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, FileName);
				if (s_values != null && file == s_file)
					return s_values;
				s_file = file;
				s_values = new Dictionary<string, object>();
				if (!File.Exists(file))
					return s_values;
				try
				{
					using var document = JsonDocument.Parse(File.ReadAllText(file));
					foreach (var property in document.RootElement.EnumerateObject())
					{
						if (property.Value.ValueKind == JsonValueKind.String)
							s_values[property.Name] = property.Value.GetString();
						else if (property.Value.ValueKind == JsonValueKind.Number && property.Value.TryGetInt32(out int number))
							s_values[property.Name] = number;
					}
				}
				catch (JsonException e)
				{
					Debug.LogWarning("PlayerPrefs: ignoring unreadable " + file + ": " + e.Message);
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
		}

		/// <summary>
		/// Unlike Unity, which writes preferences to disk only when Save is called or the
		/// application quits, this stub writes the file after each SetInt, SetString and DeleteKey
		/// that removes a key.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		// Also called on every change, so that nothing is lost when the process ends.
		public static void Save()
		{
			var values = Values;
			string temp = s_file + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(values, s_options));
			File.Move(temp, s_file, true);
		}
	}
}
