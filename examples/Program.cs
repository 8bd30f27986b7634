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
            switch (args.Length > 0 ? args[0] : "")
            {
                case "logging": LoggingExample.Run(); return 0;
                case "logger": LoggerExample.Run(); return 0;
                case "localization": LocalizationExample.Run(); return 0;
                case "mailing": MailingExample.Run(); return 0;
                default:
                    Console.WriteLine("Usage: dotnet run --project examples -- localization|logging|logger|mailing");
                    return 1;
            }
        }
    }
}
