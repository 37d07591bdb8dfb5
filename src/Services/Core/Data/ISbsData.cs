/*
 * Pairs a settable Data string with a settable integer FormatVersion.
 */
namespace Alsanor.Services.Core.Data
{
    public interface ISbsData
    {
        string Data { get; set; }

        int FormatVersion { get; set; }
    }
}
