/*
 * Tests AppLocalization on the assembly's English and Russian tables, and the scan-error lookups
 * on ILocalization. It also covers AssemblyLocalizationResourcesProvider, EmptyLocalization, and a
 * small BaseStringTargetedLocalization subclass fed by a provider that counts its loads, which
 * shows reloading. Several tests set CultureInfo.CurrentUICulture before constructing
 * AppLocalization, because the starting culture follows it when a table exists for it and
 * otherwise falls back to en-US.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using AI.Localization;
using AI.Localization.Contracts;
using AI.Localization.Providers;
using AI.Localization.Providers.Exceptions;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace LibrariesTests
{
    public class LocalizationTests
    {
        private static readonly CultureInfo Russian = new CultureInfo("ru-RU");

        private static AppLocalization CreateWithUiCulture(string uiCulture)
        {
            // This must come before the constructor, which reads the UI culture once; for example
            // de-DE has no table and leads to en-US, while ru-RU stays ru-RU.
            CultureInfo.CurrentUICulture = new CultureInfo(uiCulture);
            return new AppLocalization(NullLogger.Instance);
        }

        [Fact]
        public void ServesEnglishAndRussianTables()
        {
            var localization = CreateWithUiCulture("de-DE");

            Assert.Equal("en-US", localization.CurrentCulture.Name);
            Assert.Equal("Authentication failed", localization.GetValue(LK.SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION));
            // A key with no entry comes back as the key with a trailing ꜝ, and TryGetValue reports
            // false for the same key.
            Assert.Equal("ABOUT__BUTTON__LOG_OUTꜝ", localization.GetValue(LK.ABOUT__BUTTON__LOG_OUT));
            Assert.False(localization.TryGetValue("ABOUT__BUTTON__LOG_OUT", out _));
            Assert.Equal("Ошибка аутентификации", localization.GetValue(Russian, LK.SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION));
            // A culture without a table gives the same marked key, not an exception.
            Assert.Equal("NOPEꜝ", localization.GetValue(new CultureInfo("de-DE"), "NOPE"));
            // Sorted so the check does not depend on the order in which Cultures lists the tables.
            Assert.Equal(new[] { "en-US", "ru-RU" }, localization.Cultures.Select(c => c.Name).OrderBy(n => n));
        }

        [Fact]
        public void StartsOnUiCultureThatHasATable()
        {
            Assert.Equal("ru-RU", CreateWithUiCulture("ru-RU").CurrentCulture.Name);
            // A culture passed to the constructor is used directly.
            Assert.Equal("ru-RU", new AppLocalization(NullLogger.Instance, Russian).CurrentCulture.Name);
        }

        [Fact]
        public void SetCultureSwitchesOnlyToCulturesWithTables()
        {
            var localization = CreateWithUiCulture("en-US");
            int raised = 0;
            localization.LanguageChanged += (s, e) => raised++;

            Assert.True(localization.SetCulture(Russian));
            Assert.Equal("Ошибка аутентификации", localization.GetValue(LK.SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION));
            Assert.False(localization.SetCulture(new CultureInfo("de-DE")));
            // Only the switch to Russian raised the event; the refused de-DE switch neither raises
            // it nor changes CurrentCulture.
            Assert.Equal(1, raised);
            Assert.Equal("ru-RU", localization.CurrentCulture.Name);
        }

        [Fact]
        public void PollingReloadsTheCurrentTable()
        {
            var localization = new PollingLocalization(new CountingProvider());

            Assert.Equal("1", localization.GetValue("LOADS"));
            // SpinUntil keeps checking for up to five seconds until a reload changes the value,
            // then returns false instead of throwing if time runs out.
            SpinWait.SpinUntil(() => localization.GetValue("LOADS") != "1", TimeSpan.FromSeconds(5));
            // This assert is what fails if no reload happened within the wait.
            Assert.NotEqual("1", localization.GetValue("LOADS"));
        }

        /// <summary>
        /// Serves an English table whose only entry counts the loads.
        /// </summary>
        private sealed class CountingProvider : ILocalizationResourcesProvider<string>
        {
            private int _loads;

            public IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures() => new[] { new CultureInfo("en-US") };

            /// <summary>
            /// Throws, so loading is expected to go through TryGetResources.
            /// </summary>
            public IReadOnlyDictionary<string, string> GetResources(CultureInfo culture) => throw new NotSupportedException();

            public bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, string> resources)
            {
                // Each call builds a new table holding the next count (1, 2, ...); Interlocked
                // keeps the count right if a reload runs on another thread while the test reads.
                resources = new Dictionary<string, string> { ["LOADS"] = Interlocked.Increment(ref _loads).ToString() };
                // The out table is filled for every culture, but only English languages report
                // success.
                return culture.TwoLetterISOLanguageName == "en";
            }
        }

        private sealed class PollingLocalization : BaseStringTargetedLocalization
        {
            public PollingLocalization(ILocalizationResourcesProvider<string> provider)
                : base(NullLogger.Instance, provider, new CultureInfo("en-US"), 20)
            {
            }

            /// <summary>
            /// Keys without an entry come back unchanged, with no mark added.
            /// </summary>
            protected override string SetDefaultValue(string key) => key;
        }

        [Fact]
        public void ScanErrorCodesMapToTheirTexts()
        {
            ILocalization localization = CreateWithUiCulture("en-US");

            // The code is accepted with or without the Error suffix and gives the same text both
            // ways.
            Assert.Equal("The scan timed out", localization.GetScanErroDescriptionLocalization("ScanTimeout"));
            Assert.Equal("The scan timed out", localization.GetScanErroDescriptionLocalization("ScanTimeoutError"));
            Assert.Equal("The scan core crashed. See the scan log for details.", localization.GetScanErrorHelpTextLocalization("CoreCrushedError"));
            Assert.Equal("Send the scan logs to technical support.", localization.GetScanErrorMessageLocalization("CoreCrushedError"));
            // A known code with no message text gives an empty string rather than throwing.
            Assert.Equal("", localization.GetScanErrorMessageLocalization("AuthFailed"));
        }

        [Fact]
        public void UnknownScanErrorCodesThrowOrFallBack()
        {
            ILocalization localization = CreateWithUiCulture("en-US");
            string unknownTooltip = localization.GetValue(LK.SCAN_ERRORS__TOOLTIP__UNKNOWN_ERROR);

            // Description and message lookups throw ArgumentException for unknown codes and for
            // null.
            Assert.Throws<ArgumentException>(() => localization.GetScanErroDescriptionLocalization("Nope"));
            Assert.Throws<ArgumentException>(() => localization.GetScanErrorMessageLocalization(null));
            Assert.Equal("Unknown error. See the scan log for details.", unknownTooltip);
            // Help text does not throw: an unknown code falls back to the unknown-error tooltip.
            Assert.Equal(unknownTooltip, localization.GetScanErrorHelpTextLocalization("Nope"));
            // ScanAgentError has its own description but no help text, so it gets the
            // unknown-error tooltip as well.
            Assert.Equal(unknownTooltip, localization.GetScanErrorHelpTextLocalization("ScanAgentError"));
            Assert.Equal("The scan agent failed", localization.GetScanErroDescriptionLocalization("ScanAgentError"));
        }

        [Fact]
        public void ProviderRefusesCulturesWithoutTables()
        {
            var provider = new AssemblyLocalizationResourcesProvider(typeof(AppLocalization).Assembly);

            Assert.Throws<LocalizationException>(() => provider.GetResources(new CultureInfo("de-DE")));
            // TryGetResources returns false and a null table where GetResources throws
            // LocalizationException.
            Assert.False(provider.TryGetResources(new CultureInfo("de-DE"), out var none));
            Assert.Null(none);
            // en-GB has no table of its own and is served the English table.
            Assert.Equal("Authentication failed", provider.GetResources(new CultureInfo("en-GB"))["SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION"]);
        }

        [Fact]
        public void EmptyLocalizationPassesKeysThrough()
        {
            // Every lookup returns the key itself, with no mark, for any culture; a scan-error
            // description returns the LK key name for that code.
            var localization = EmptyLocalization.Instance;

            Assert.Equal("ANY_KEY", localization.GetValue("ANY_KEY"));
            Assert.Equal("ABOUT__BUTTON__LOG_OUT", localization.GetValue(Russian, LK.ABOUT__BUTTON__LOG_OUT));
            Assert.True(localization.TryGetValue("X", out string value) && value == "X");
            Assert.Equal("SCAN_ERRORS__TEXT__AUTH_FAILED_ERROR_DESCRIPTION", localization.GetScanErroDescriptionLocalization("AuthFailed"));
        }
    }
}
