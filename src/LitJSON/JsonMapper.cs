namespace Alsanor.LitJSON
{
    /// <summary>
    /// Maps objects to and from JSON text; the work is handed on to the LitJson package.
    /// </summary>
    public static class JsonMapper
    {
        /// <summary>
        /// Null or empty text gives the type's default (null for classes).
        /// </summary>
        public static T ToObject<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            return LitJson.JsonMapper.ToObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            return LitJson.JsonMapper.ToJson(obj);
        }
    }
}
