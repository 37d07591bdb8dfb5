// Stand-in for the Alsanor SDK's Alsanor.DeviceInfo: a device id made once and kept in the data folder.
using System;
using System.IO;

namespace Alsanor.DeviceInfo
{
	public static class DeviceId
	{
		private const string FILE_NAME = "device_id";
		private static readonly object gate = new object();
		private static string cachedFile;
		private static string cachedId;

		public static string uniqueIdentifier
		{
			get
			{
				lock (gate)
				{
					var file = Path.Combine(UnityEngine.Application.persistentDataPath, FILE_NAME);
					if (file != cachedFile)
					{
						cachedId = LoadOrCreate(file);
						cachedFile = file;
					}
					return cachedId;
				}
			}
		}

		private static string LoadOrCreate(string file)
		{
			Guid id;
			if (File.Exists(file) && Guid.TryParse(File.ReadAllText(file).Trim(), out id))
			{
				return id.ToString();
			}
			var created = Guid.NewGuid().ToString();
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, created);
			return created;
		}
	}
}
