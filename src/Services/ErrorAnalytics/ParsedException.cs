namespace Alsanor.Services.ErrorAnalytics
{
    /// <summary>
    /// An error as error analytics reports it: the exception's class, its message and the stack trace.
    /// </summary>
    public class ParsedException
    {
        public string errorClass;
        public string errorMessage;
        public string stackTrace;

        /// <summary>
        /// An exception as the engine logs it: the condition is "Class: message".
        /// </summary>
        public static ParsedException FromLog(string condition, string stackTrace)
        {
            int separator = condition.IndexOf(": ", System.StringComparison.Ordinal);
            return new ParsedException
            {
                errorClass = separator < 0 ? condition : condition.Substring(0, separator),
                errorMessage = separator < 0 ? "" : condition.Substring(separator + 2),
                stackTrace = stackTrace
            };
        }
    }
}
