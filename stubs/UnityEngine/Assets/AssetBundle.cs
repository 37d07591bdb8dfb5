// Stand-in for the Unity engine (UnityEngine): AssetBundle (a folder under Application.streamingAssetsPath), WWW.LoadFromCacheOrDownload and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		// Bundles held (not yet unloaded), by name: the engine refuses to load one twice.
		static readonly Dictionary<string, AssetBundle> s_loaded = new Dictionary<string, AssetBundle>();

		string m_Folder;
		readonly Dictionary<string, List<Object>> m_Assets = new Dictionary<string, List<Object>>();

		static AssetBundle()
		{
			Player.s_onReset += () => s_loaded.Clear();
		}

		internal static int loadedCount
		{
			get { return s_loaded.Count; }
		}

		internal static AssetBundle Open(string folder, out string error)
		{
			string name = Path.GetFileName(folder.TrimEnd('/', Path.DirectorySeparatorChar));
			error = null;
			if (!Directory.Exists(folder))
				error = "Couldn't open file " + folder;
			else if (s_loaded.ContainsKey(name))
				error = "The AssetBundle '" + name + "' can't be loaded because another AssetBundle with the same files is already loaded.";
			if (error != null)
				return null;
			var bundle = new AssetBundle { name = name, m_Folder = folder };
			s_loaded[name] = bundle;
			return bundle;
		}

		// One asset per file that holds one of type T (see AssetFiles), in file name order; the same objects on each call.
		public T[] LoadAllAssets<T>() where T : Object
		{
			var found = new List<T>();
			foreach (string file in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (!AssetFiles.IsAssetFile(file))
					continue;
				if (!m_Assets.TryGetValue(file, out var assets))
					m_Assets[file] = assets = new List<Object>();
				var asset = assets.OfType<T>().FirstOrDefault();
				if (asset == null && (asset = (T)AssetFiles.Load(file, typeof(T))) != null)
					assets.Add(asset);
				if (asset != null)
					found.Add(asset);
			}
			return found.ToArray();
		}

		// The bundle is gone afterwards; with true the assets taken from it are destroyed too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (s_loaded.TryGetValue(name, out var held) && ReferenceEquals(held, this))
				s_loaded.Remove(name);
			if (unloadAllLoadedObjects)
				foreach (var asset in m_Assets.Values.SelectMany(a => a))
					DestroyImmediate(asset);
			m_Assets.Clear();
			DestroyImmediate(this);
		}
	}

	// A download that completes on the next frame; bundles come from Application.streamingAssetsPath.
	public class WWW : CustomYieldInstruction
	{
		const string JarPrefix = "jar:file://";
		const string ApkAssets = "!/assets";

		readonly int m_Frame = Time.frameCount;
		AssetBundle m_AssetBundle;
		string m_Error;

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var www = new WWW();
			string folder = BundleFolder(url);
			if (folder == null)
				www.m_Error = "Unsupported URL: " + url;
			else
				www.m_AssetBundle = AssetBundle.Open(folder, out www.m_Error);
			if (www.m_Error != null)
				Debug.LogError(www.m_Error);
			return www;
		}

		// An Android player's "jar:file://<dataPath>!/assets/<bundle>" names the streaming assets folder; file:// and plain paths are folders.
		static string BundleFolder(string url)
		{
			if (url.StartsWith(JarPrefix, StringComparison.Ordinal))
			{
				int assets = url.IndexOf(ApkAssets + "/", StringComparison.Ordinal);
				return assets < 0 ? null : Path.Combine(Application.streamingAssetsPath, url.Substring(assets + ApkAssets.Length + 1));
			}
			if (url.StartsWith("file://", StringComparison.Ordinal))
				return url.Substring("file://".Length);
			return Path.IsPathRooted(url) ? url : null;
		}

		public override bool keepWaiting
		{
			get { return Time.frameCount <= m_Frame; }
		}

		public AssetBundle assetBundle
		{
			get { return m_AssetBundle; }
		}
	}

	public static class Caching
	{
		// Nothing is cached on this machine: bundles are read from their folders each time.
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;

		// Like the engine, fails while bundles are held.
		public static bool CleanCache()
		{
			return AssetBundle.loadedCount == 0;
		}
	}
}
