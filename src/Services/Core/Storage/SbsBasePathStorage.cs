/*
 * Prefixes every entry name with the base path before handing each operation to the inner storage;
 * format versions and payloads pass through unchanged.
 */
using System.IO;
using Alsanor.Services.Core.Data;

namespace Alsanor.Services.Core.Storage
{
    /// <summary>
    /// Puts every entry of the inner storage under one folder: a name becomes basePath/name.
    /// </summary>
    public class SbsBasePathStorage : ISbsStorage
    {
        private readonly string _basePath;
        private readonly ISbsStorage _storage;

        public SbsBasePathStorage(string basePath, ISbsStorage storage)
        {
            _basePath = basePath;
            _storage = storage;
        }

        /// <summary>
        /// For example, base "saves" and name "city" give "saves" and "city" joined by the
        /// platform's directory separator; as with any Path.Combine call, a rooted name is returned
        /// as it is, without the base.
        /// </summary>
        private string PathOf(string name)
        {
            return Path.Combine(_basePath, name);
        }

        public SbsRichData Load(string name)
        {
            return _storage.Load(PathOf(name));
        }

        public void Save(string name, string contents, int format_version)
        {
            _storage.Save(PathOf(name), contents, format_version);
        }

        public void Save(string name, SbsRichData data)
        {
            _storage.Save(PathOf(name), data);
        }

        public void Delete(string name)
        {
            _storage.Delete(PathOf(name));
        }

        public bool Exists(string name)
        {
            return _storage.Exists(PathOf(name));
        }
    }
}
