using System.Collections.Generic;
using System.Globalization;

namespace AI.Localization.Contracts
{
    /// <summary>
    /// Serves one table of localized values per culture.
    /// </summary>
    public interface ILocalizationResourcesProvider<T>
    {
        IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures();

        /// <summary>
        /// Throws when the culture has no table.
        /// </summary>
        IReadOnlyDictionary<string, T> GetResources(CultureInfo culture);

        bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, T> resources);
    }
}
