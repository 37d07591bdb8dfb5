/*
 * Read-only session count and total playtime in whole seconds.
 */
namespace Alsanor.Tracking
{
    public interface ISessionTrackerData
    {
        int sessionCount { get; }

        int totalPlaytimeSeconds { get; }
    }
}
