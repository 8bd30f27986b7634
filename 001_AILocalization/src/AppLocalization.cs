/*
 * Configures BaseStringTargetedLocalization for the application. Resources come from this class's
 * own assembly through AssemblyLocalizationResourcesProvider, and the polling period is fixed at
 * 60000 ms, which is one minute. The two constructors differ only in whether an initial culture is
 * passed.
 */
using System.Globalization;
using AI.Localization.Contracts;
using AI.Localization.Providers;
using Microsoft.Extensions.Logging;

namespace AI.Localization
{
    public sealed class AppLocalization :
        BaseStringTargetedLocalization,
        ILocalization
    {
        private const int UpdatePollingPeriodInMilliseconds = 60000;

        public AppLocalization(ILogger logger)
            : base(logger, CreateResourcesProvider(), UpdatePollingPeriodInMilliseconds)
        {
        }

        public AppLocalization(ILogger logger, CultureInfo currentCulture)
            : base(logger, CreateResourcesProvider(), currentCulture, UpdatePollingPeriodInMilliseconds)
        {
        }

        private static ILocalizationResourcesProvider<string> CreateResourcesProvider()
        {
            return new AssemblyLocalizationResourcesProvider(typeof(AppLocalization).Assembly, "LOCALEBIN");
        }

        /// <summary>
        /// Returns the key with a marker character appended, so the key "Save" becomes "Saveꜝ".
        /// </summary>
        protected override string SetDefaultValue(string key) =>
            $"{key}ꜝ";
    }
}
