// Stand-in for the Unity engine (UnityEngine): Resources.Load, reading Application.dataPath/Resources/<path>, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes;

		public string text
		{
			get
			{
				using var reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true);
				return reader.ReadToEnd();
			}
		}
	}

	public static class Resources
	{
		static readonly string[] s_extensions = { ".txt", ".json", ".asset.json", ".bytes", ".png", "" };

		// The first of <path>.txt, .json, .asset.json, .bytes, .png or the exact file name that holds a T; null if none.
		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type)
		{
			string basePath = Path.Combine(Application.dataPath, "Resources", path);
			foreach (string extension in s_extensions)
			{
				string file = basePath + extension;
				if (File.Exists(file) && AssetFiles.IsAssetFile(file))
				{
					var asset = AssetFiles.Load(file, type);
					if (asset != null)
						return asset;
				}
			}
			return null;
		}
	}
}
