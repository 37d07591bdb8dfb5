namespace Alsanor.Services.Core.Data
{
    /// <summary>
    /// A stored entry as storage hands it back: the payload and the format version it was saved with.
    /// </summary>
    public class SbsRichData : ISbsData
    {
        public SbsRichData(string data, int formatVersion)
        {
            Data = data;
            FormatVersion = formatVersion;
        }

        public string Data { get; set; }

        public int FormatVersion { get; set; }
    }
}
