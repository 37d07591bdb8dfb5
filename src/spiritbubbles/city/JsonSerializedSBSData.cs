/*
 * Wraps a payload string and its format version in an internal record, which LitJSON's JsonMapper
 * writes to and reads from JSON. Both values are exposed through ISbsData. Deserialize returns
 * null in three cases: empty input, JSON that fails to map (after logging the exception), and a
 * mapping that yields null.
 */
using Alsanor.LitJSON;
using System;
using Alsanor.Services.Core.Data;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    internal class JsonSerializedSBSDataInternal
    {
        public int formatVersion;
        public string data;
    }

    public class JsonSerializedSBSData : ISbsData
    {
        /// <summary>
        /// The public constructor and Deserialize always set this record. The private parameterless
        /// constructor leaves it null, and then Data and FormatVersion would throw.
        /// </summary>
        JsonSerializedSBSDataInternal _data;

        private JsonSerializedSBSData()
        {}

        private JsonSerializedSBSData(JsonSerializedSBSDataInternal data)
        {
            _data = data;
        }

        public JsonSerializedSBSData(string data, int formatVersion)
        {
            _data = new JsonSerializedSBSDataInternal() { formatVersion = formatVersion, data = data };
        }

        public string Serialize()
        {
            // Serializes the whole record, so the output holds both formatVersion and data.
            return JsonMapper.ToJson(_data);
        }

        public static JsonSerializedSBSData Deserialize(string serialized)
        {
            if (string.IsNullOrEmpty(serialized)) return null;

            JsonSerializedSBSDataInternal data = null;
            try {
                data = JsonMapper.ToObject<JsonSerializedSBSDataInternal>(serialized);
            }
            catch(Exception e)
            {
                // Mapping errors are logged instead of thrown, which leaves data null so the next
                // check returns null.
                SBDebug.LogError(e);
            }
            if (data == null) return null;
            return new JsonSerializedSBSData(data);
        }

        // ISbsData

        public string Data
        {
            get { return _data.data; }
            set { _data.data = value; }
        }

        public int FormatVersion
        {
            get { return _data.formatVersion; }
            set
            {_data.formatVersion = value; }
        }
    }
}
