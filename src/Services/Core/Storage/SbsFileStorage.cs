using System.IO;
using Alsanor.Services.Core.Data;
using UnityEngine;

namespace Alsanor.Services.Core.Storage
{
    /// <summary>
    /// Keeps each entry in the file its name points to: the format version on the first line, the
    /// payload after it.
    /// </summary>
    public class SbsFileStorage : ISbsStorage
    {
        /// <summary>
        /// Null when the file is missing or not in this layout.
        /// </summary>
        public SbsRichData Load(string name)
        {
            if (!File.Exists(name))
                return null;

            string text = File.ReadAllText(name);

            int lineEnd = text.IndexOf('\n');
            int formatVersion;
            if (lineEnd < 0 || !int.TryParse(text.Substring(0, lineEnd), out formatVersion))
            {
                Debug.LogWarning("SbsFileStorage: " + name + " is not a storage entry");
                return null;
            }
            return new SbsRichData(text.Substring(lineEnd + 1), formatVersion);
        }

        public void Save(string name, string contents, int format_version)
        {
            string folder = Path.GetDirectoryName(name);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            File.WriteAllText(name, format_version + "\n" + contents);
        }

        public void Save(string name, SbsRichData data)
        {
            Save(name, data.Data, data.FormatVersion);
        }

        public void Delete(string name)
        {
            if (File.Exists(name))
                File.Delete(name);
        }

        public bool Exists(string name)
        {
            return File.Exists(name);
        }
    }
}
