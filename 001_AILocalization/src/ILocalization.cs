using System;
using System.Collections.Generic;
using System.Globalization;

namespace AI.Localization
{
    /// <summary>
    /// Localized strings by key, for the current culture or a given one.
    /// </summary>
    public interface ILocalization
    {
        event EventHandler LanguageChanged;

        IReadOnlyCollection<CultureInfo> Cultures { get; }

        CultureInfo CurrentCulture { get; }

        string GetValue(string key);

        string GetValue(CultureInfo cultureInfo, string key);

        bool SetCulture(CultureInfo culture);

        bool TryGetValue(string key, out string value);

        bool TryGetValue(CultureInfo cultureInfo, string key, out string value);
    }
}
