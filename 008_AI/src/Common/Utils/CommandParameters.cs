namespace AI.Common.Utils
{
    /// <summary>
    /// Options of the scan agent's command line, set by the caller once it has parsed them.
    /// </summary>
    public static class CommandParameters
    {
        public static string ReportsFolder { get; set; }

        public static string Reports { get; set; }

        /// <summary>
        /// Only the project settings are updated; no scan is started.
        /// </summary>
        public static bool ScanOff { get; set; }
    }
}
