namespace Alsanor.Tracking.Constants
{
    /// <summary>
    /// Constants hold the call identifiers themselves; renaming a constant stays local, but
    /// changing its value changes the identifier every caller uses.
    /// </summary>
    public static class CallId
    {
        public const string APP_INSTALL = "apa"; // App install
        public const string SESSION_START = "pgr"; // Session start & refresh
        public const string SESSION_END = "send"; // Session end
        public const string ROUND_START = "sor"; // Round start
        public const string ROUND_END = "eor"; // Round end
        public const string EVENT = "event"; // External event tracking
        public const string FUNNEL_STEP = "funnel"; // Funnel step tracking
        public const string HARD_CURRENCY_TRANSACTION = "hact"; // Hard currency transactions
        public const string DERIVED_ATTRIBUTION = "macd";
        public const string SDK_USAGE = "sdkuse";
    }
}
