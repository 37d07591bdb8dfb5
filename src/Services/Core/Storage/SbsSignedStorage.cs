using System;
using System.Security.Cryptography;
using System.Text;
using Alsanor.Services.Core.Data;
using UnityEngine;

namespace Alsanor.Services.Core.Storage
{
    /// <summary>
    /// Stores each entry with a signature (HMAC-SHA256 with the given key over the payload and its
    /// format version) on the line before the payload. Load checks it: an entry that was changed
    /// outside this storage reads as missing.
    /// </summary>
    public class SbsSignedStorage : ISbsStorage
    {
        private readonly ISbsStorage _storage;
        private readonly byte[] _key;

        public SbsSignedStorage(ISbsStorage storage, string key)
        {
            _storage = storage;
            _key = Encoding.UTF8.GetBytes(key);
        }

        private string Sign(string contents, int formatVersion)
        {
            using (var hmac = new HMACSHA256(_key))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(contents + formatVersion));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        /// <summary>
        /// Null for a missing entry and for one whose signature does not match.
        /// </summary>
        public SbsRichData Load(string name)
        {
            return Verify(name, _storage.Load(name));
        }

        /// <summary>
        /// The payload of an entry signed as Save signs it, read from elsewhere (such as a backup
        /// copy); null when it is missing or its signature does not match.
        /// </summary>
        public SbsRichData Verify(string name, ISbsData signed)
        {
            if (signed == null || signed.Data == null)
                return null;

            int lineEnd = signed.Data.IndexOf('\n');
            if (lineEnd >= 0)
            {
                string signature = signed.Data.Substring(0, lineEnd);
                string contents = signed.Data.Substring(lineEnd + 1);
                string expected = Sign(contents, signed.FormatVersion);
                if (CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(signature), Encoding.ASCII.GetBytes(expected)))
                    return new SbsRichData(contents, signed.FormatVersion);
            }
            Debug.LogWarning("SbsSignedStorage: the signature of " + name + " does not match; the entry is ignored");
            return null;
        }

        public void Save(string name, string contents, int format_version)
        {
            _storage.Save(name, Signed(contents, format_version), format_version);
        }

        /// <summary>
        /// What Save stores: the signature line, then the payload.
        /// </summary>
        public string Signed(string contents, int format_version)
        {
            contents = contents ?? string.Empty;
            return Sign(contents, format_version) + "\n" + contents;
        }

        public void Save(string name, SbsRichData data)
        {
            Save(name, data.Data, data.FormatVersion);
        }

        public void Delete(string name)
        {
            _storage.Delete(name);
        }

        public bool Exists(string name)
        {
            return _storage.Exists(name);
        }
    }
}
