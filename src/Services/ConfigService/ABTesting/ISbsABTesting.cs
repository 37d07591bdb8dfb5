/*
 * Exposes two read-only strings, trackingData and abTestGroups.
 */
namespace Alsanor.Services.ConfigService.ABTesting
{
    public interface ISbsABTesting
    {
        string trackingData { get; }
        string abTestGroups { get; }
    }
}
