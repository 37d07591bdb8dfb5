/*
 * Declares the callback that receives one log message together with its SeverityId.
 */
namespace Dradeto.Alsanor.SDK.Logging
{
    public delegate void LogHandler(string message, SeverityId severity);
}
