/*
 * Compile-time keys and size limits shared by the error analytics code.
 */
namespace Alsanor.Services.ErrorAnalytics
{
    internal static class Constants
    {
        public const string MetaPrefix = "__SDK_EA_";
        /// <summary>
        /// Built from MetaPrefix, so changing the prefix also changes this key.
        /// </summary>
        public const string MetaKeyOverflowError = MetaPrefix + "overflow_error";
        public const int MaxMetaDataSize = 1500;
        public const int MaxParseableExceptionLogSize = 200;
        public const string UserMetaDataObjectsKey = "SerializedObjects";
    }
}
