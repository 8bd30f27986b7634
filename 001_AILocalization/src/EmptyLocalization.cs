/*
 * Supplies a do-nothing ILocalization through one lazily created shared instance. Every lookup
 * returns the key unchanged and reports success, and en-US is the only listed culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AI.Localization.Contracts;

namespace AI.Localization
{
    public sealed class EmptyLocalization :
        ILocalization
    {
        /// <summary>
        /// A Lazy&lt;T&gt; built with only a factory is thread-safe by default, so concurrent first
        /// reads of Instance still build a single object.
        /// </summary>
        private static readonly Lazy<ILocalization> _instance;
        public static ILocalization Instance => _instance.Value;

        static EmptyLocalization()
        {
            _instance = new Lazy<ILocalization>(() => new EmptyLocalization());
        }

        public event EventHandler LanguageChanged;

        public IReadOnlyCollection<CultureInfo> Cultures { get; }
        public CultureInfo CurrentCulture { get; private set; }

        private EmptyLocalization()
        {
            CurrentCulture = new CultureInfo("en-US");
            Cultures = new[] { CurrentCulture };
        }

        public string GetValue(string key) =>
            key;

        public string GetValue(CultureInfo cultureInfo, string key) =>
            key;

        /// <summary>
        /// Stores any culture it is given, even one not in Cultures, and never raises
        /// LanguageChanged. It always returns true.
        /// </summary>
        public bool SetCulture(CultureInfo culture)
        {
            CurrentCulture = culture;
            return true;
        }

        public bool TryGetValue(string key, out string value)
        {
            value = key;
            return true;
        }

        public bool TryGetValue(CultureInfo cultureInfo, string key, out string value)
        {
            value = key;
            return true;
        }
    }
}
