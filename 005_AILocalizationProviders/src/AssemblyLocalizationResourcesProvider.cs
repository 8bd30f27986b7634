/*
 * Reads localization string tables that are embedded as manifest resources in an assembly. The
 * constructor scans the resource names once and maps each language suffix to its full resource
 * name. Later calls look up a culture's two-letter language code in that map, open the resource
 * stream and deserialize it as an LZ4-compressed MessagePack string dictionary. GetResources
 * throws LocalizationException when no resource matches, while TryGetResources returns false
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using AI.Localization.Contracts;
using AI.Localization.Providers.Exceptions;

using MessagePack;

namespace AI.Localization.Providers
{
    public sealed class AssemblyLocalizationResourcesProvider : ILocalizationResourcesProvider<string>
    {
        private readonly Assembly _resourceAssembly;
        private readonly IReadOnlyDictionary<string, string> _availableResources;

        public AssemblyLocalizationResourcesProvider(Assembly resourceAssembly, string relativePath = "LOCALEBIN")
        {            
            _resourceAssembly = resourceAssembly ?? 
                throw new ArgumentNullException(nameof(resourceAssembly));

            _availableResources = GetAvailableResources(resourceAssembly, relativePath);
        }

        public IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures()
        {
            return _availableResources              
                .Select(x => new CultureInfo(GetCultureNameFrom(x.Key))).ToArray();
        }

        public IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
        {
            // Only the language part of the culture is used, so en-GB and en-US both resolve to
            // the EN resource, and the case-insensitive map lets "en" match "EN".
            if(_availableResources.TryGetValue(culture.TwoLetterISOLanguageName, out string resourceName))
            {
                using var stream = _resourceAssembly.GetManifestResourceStream(resourceName);
                // The compression options must match those used to write the resource, or
                // deserialization fails.
                return MessagePackSerializer.Deserialize<IReadOnlyDictionary<string, string>>(
                    stream, MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.Lz4Block));
            }
            else
            {
                throw new LocalizationException($"failed load localization resources for '{culture}' culture");
            }
        }

        public bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, string> resources)
        {
            resources = null;

            if(_availableResources.TryGetValue(culture.TwoLetterISOLanguageName, out string resourceName))
            {
                try
                {
                    using var stream = _resourceAssembly.GetManifestResourceStream(resourceName);
                    resources = MessagePackSerializer.Deserialize<IReadOnlyDictionary<string, string>>(
                    stream, MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.Lz4Block));

                    return true;
                }
                catch { return false; }                
            }
            else return false;
        }
        private IReadOnlyDictionary<string, string> GetAvailableResources(Assembly resourceAssembly, string relativePath)
        {
            if(!string.IsNullOrWhiteSpace(relativePath))
            {
                // A null or empty path adds no dot, so suffixes follow ".Resources." directly.
                relativePath += ".";
            }

            var availableResources = new Dictionary<string, string>(2, StringComparer.OrdinalIgnoreCase);

            // With module App.dll and the default path, the prefix is "App.Resources.LOCALEBIN.",
            // so the resource "App.Resources.LOCALEBIN.en" gets the key "EN".
            var resourceBasename = $"{Path.GetFileNameWithoutExtension(resourceAssembly.ManifestModule.Name)}.Resources.{relativePath}";

            foreach (var resource in resourceAssembly.GetManifestResourceNames())
            {
                if(resource.StartsWith(resourceBasename))
                {
                    var langId = resource.Substring(resourceBasename.Length, resource.Length - resourceBasename.Length).ToUpper();
                    // Suffixes that differ only in case collapse into one entry, and the last name
                    // seen wins.
                    availableResources[langId] = resource;
                }
            }
            
            return availableResources;
        }

        /// <summary>
        /// EN and RU map to full culture names, and any other key is used as the culture name
        /// unchanged.
        /// </summary>
        internal static string GetCultureNameFrom(string langId) =>
            langId switch
            {
                "EN" => "en-US",
                "RU" => "ru-RU",
                _ => langId
            };
    }
}
