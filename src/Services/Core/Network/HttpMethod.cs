namespace Alsanor.Services.Core.Network
{
    /// <summary>
    ///     Enum HttpMethod that contains current valid HTTP methods
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        ///     GET method
        /// </summary>
        GET,
        /// <summary>
        ///     POST method
        /// </summary>
        POST,
        /// <summary>
        ///     PUT method
        /// </summary>
        PUT,
        /// <summary>
        ///     HEAD method
        /// </summary>
        HEAD,
        /// <summary>
        ///     DELETE method
        /// </summary>
        DELETE
    }
}
