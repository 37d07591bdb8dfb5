using UnityEngine;

namespace Alsanor.Services.ErrorAnalytics
{
    /// <summary>
    /// Shows an error to the developer by writing it to the error log.
    /// </summary>
    public static class ErrorOverlay
    {
        public static void ShowException(ParsedException exception)
        {
            Debug.LogError("ErrorOverlay: " + exception.errorClass + ": " + exception.errorMessage + "\n" + exception.stackTrace);
        }
    }
}
