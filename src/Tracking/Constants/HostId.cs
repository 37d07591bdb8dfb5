namespace Alsanor.Tracking.Constants
{
    /// <summary>
    /// Hosts are given without a scheme, and the trailing /w path segment is part of each value.
    /// </summary>
    public static class HostId
    {
        /// <summary>
        /// Test tracking endpoint used to test the current tracking implementation
        /// There is no need to use a special test deployment
        /// </summary>
        public const string TEST = "test.tracking.example/w";

        /// <summary>
        /// Used by prototype deployment
        /// </summary>
        public const string PROTOTYPE = "prot.tracking.example/w";

        /// <summary>
        /// Used by production and beta deployment
        /// </summary>
        public const string CLIENT_SIDE = "sdk.tracking.example/w";
    }
}
