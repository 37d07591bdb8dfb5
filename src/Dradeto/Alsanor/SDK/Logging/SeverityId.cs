/*
 * Log severity levels with implicit values, from NotSet (0) through Silent (5).
 */
namespace Dradeto.Alsanor.SDK.Logging
{
    public enum SeverityId
    {
        NotSet,
        Debug,
        Info,
        Warning,
        Error,
        Silent
    }
}
