/*
 * Holds one culture's string table and answers lookups from it; a key with no entry falls back to
 * the subclass's SetDefaultValue. The constructor tries the requested culture first, then en-US.
 * If neither loads, it settles on an empty table under en-US. It then starts a timer that reloads
 * the current culture's table every polling period. SetCulture and the timer both go through
 * TrySwitchTo, which replaces the table only after TryLoad succeeds, so a failed load keeps the
 * old one. Lookups for another culture load that culture's table on each call and leave the
 * current one alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using AI.Localization.Contracts;
using Microsoft.Extensions.Logging;

namespace AI.Localization
{
    /// <summary>
    /// Serves string tables from a resources provider: the current culture's table is held and read
    /// again from the provider every polling period; a key with no entry gives SetDefaultValue(key).
    /// </summary>
    public abstract class BaseStringTargetedLocalization
    {
        private static readonly CultureInfo DefaultCulture = new CultureInfo("en-US");

        private readonly ILogger _logger;
        private readonly ILocalizationResourcesProvider<string> _provider;
        private readonly Timer _updateTimer;
        /// <summary>
        /// Volatile so a lookup on any thread sees the table the timer thread last swapped in; the
        /// reference is only ever replaced whole, never edited in place.
        /// </summary>
        private volatile IReadOnlyDictionary<string, string> _resources;

        public event EventHandler LanguageChanged;

        /// <summary>
        /// Asked of the provider on every read; nothing is cached here.
        /// </summary>
        public IReadOnlyCollection<CultureInfo> Cultures => _provider.GetAvailableResourceCultures();

        public CultureInfo CurrentCulture { get; private set; }

        protected BaseStringTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<string> provider, int updatePollingPeriod)
            : this(logger, provider, CultureInfo.CurrentUICulture, updatePollingPeriod)
        {
        }

        protected BaseStringTargetedLocalization(ILogger logger, ILocalizationResourcesProvider<string> provider, CultureInfo currentCulture, int updatePollingPeriod)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));

            // A culture with no table starts on English.
            if (!TrySwitchTo(currentCulture) && !TrySwitchTo(DefaultCulture))
            {
                _resources = new Dictionary<string, string>();
                CurrentCulture = DefaultCulture;
            }

            // The first reload runs one full period after construction. A reload that fails keeps
            // the current table, and the timer never raises LanguageChanged, even when the
            // reloaded table differs.
            _updateTimer = new Timer(_ => TrySwitchTo(CurrentCulture), null, updatePollingPeriod, updatePollingPeriod);
        }

        protected abstract string SetDefaultValue(string key);

        public string GetValue(string key) =>
            TryGetValue(key, out string value) ? value : SetDefaultValue(key);

        public string GetValue(CultureInfo cultureInfo, string key) =>
            TryGetValue(cultureInfo, key, out string value) ? value : SetDefaultValue(key);

        public bool TryGetValue(string key, out string value) =>
            _resources.TryGetValue(key, out value);

        public bool TryGetValue(CultureInfo cultureInfo, string key, out string value)
        {
            value = null;
            // Fetches the whole table for that culture from the provider on every call; value
            // stays null when the culture has no table or the load fails.
            return TryLoad(cultureInfo, out IReadOnlyDictionary<string, string> resources) && resources.TryGetValue(key, out value);
        }

        /// <summary>
        /// Switches only to a culture that has a table; otherwise nothing changes.
        /// </summary>
        public bool SetCulture(CultureInfo culture)
        {
            if (!TrySwitchTo(culture))
            {
                return false;
            }

            // Raised only after a successful switch, on the caller's thread, so handlers already
            // see the new CurrentCulture.
            LanguageChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        private bool TrySwitchTo(CultureInfo culture)
        {
            if (culture == null || !TryLoad(culture, out IReadOnlyDictionary<string, string> resources))
            {
                return false;
            }

            _resources = resources;
            CurrentCulture = culture;
            return true;
        }

        private bool TryLoad(CultureInfo culture, out IReadOnlyDictionary<string, string> resources)
        {
            try
            {
                // A provider that returns true with a null table counts as having none. Exceptions
                // are logged and turned into false, so a provider failure does not escape from the
                // constructor or the timer callback.
                if (_provider.TryGetResources(culture, out resources) && resources != null)
                {
                    return true;
                }

                _logger.LogWarning($"No localization resources for '{culture}' culture");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Failed to load localization resources for '{culture}' culture");
            }

            resources = null;
            return false;
        }
    }
}
