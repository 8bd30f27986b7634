/*
 * Entry point that picks one example by its first argument; only the scan agent example takes a
 * second argument, the path of a settings file.
 */
using System;
using System.Threading.Tasks;

namespace Examples
{
    /// <summary>
    /// Runs the short example of one library, picked by the first argument.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // With no argument the switch sees the empty string, which falls through to the usage
            // text and exit code 1.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "logging": LoggingExample.Run(); return 0;
                case "logger": LoggerExample.Run(); return 0;
                case "localization": LocalizationExample.Run(); return 0;
                case "mailing": MailingExample.Run(); return 0;
                case "security": SecurityExample.Run(); return 0;
                // The only case whose exit code comes from the example itself rather than a fixed
                // 0.
                case "scanagent": return await ScanAgentExample.Run(args.Length > 1 ? args[1] : null);
                default:
                    Console.WriteLine("Usage: dotnet run --project examples -- localization|logging|logger|mailing|security|scanagent [settings.json]");
                    return 1;
            }
        }
    }
}
