using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    /// <summary>
    /// With VerboseLogging on, the purchasing SDK logs each step of setup and purchases.
    /// </summary>
    public static class AlsanorPurchasingLoggingUtil
    {
        public static bool VerboseLogging;

        internal static void Log(string message)
        {
            if (VerboseLogging)
            {
                Debug.Log("AlsanorPurchasing: " + message);
            }
        }
    }
}
