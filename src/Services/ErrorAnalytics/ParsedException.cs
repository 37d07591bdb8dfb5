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
    }
}
