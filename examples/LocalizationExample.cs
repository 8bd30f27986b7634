/*
 * Builds an AppLocalization for en-US and prints the three scan-error texts for one key. It then
 * switches to ru-RU and prints them again, and finally asks for a key that has no entry.
 */
using System;
using System.Globalization;
using AI.Localization;
using Microsoft.Extensions.Logging.Abstractions;

namespace Examples
{
    /// <summary>
    /// 001 and 005: scan-error texts from the built-in tables, in English and then in Russian.
    /// </summary>
    public static class LocalizationExample
    {
        public static void Run()
        {
            var localization = new AppLocalization(NullLogger.Instance, new CultureInfo("en-US"));
            // Subscribed before SetCulture so the switch gets printed; the handler reads
            // CurrentCulture, which is already updated when the event fires.
            localization.LanguageChanged += (s, e) => Console.WriteLine($"Language changed to {localization.CurrentCulture}");
            Console.WriteLine($"Cultures: {string.Join(", ", localization.Cultures)}");

            Print(localization);
            // If ru-RU has no table, SetCulture returns false, no event fires and the second print
            // repeats the English texts.
            localization.SetCulture(new CultureInfo("ru-RU"));
            Print(localization);
            // GetValue falls back to the subclass's SetDefaultValue for a key with no entry in the
            // current table.
            Console.WriteLine($"Missing key: {localization.GetValue(LK.ABOUT__BUTTON__LOG_OUT)}");
        }

        private static void Print(ILocalization localization)
        {
            Console.WriteLine(localization.GetScanErroDescriptionLocalization("InvalidCache"));
            Console.WriteLine(localization.GetScanErrorHelpTextLocalization("InvalidCache"));
            Console.WriteLine(localization.GetScanErrorMessageLocalization("InvalidCache"));
        }
    }
}
