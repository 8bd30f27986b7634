/*
 * Builds Info-level log settings with an Elasticsearch and a Splunk target, packs them with
 * MessagePack, and prints the packed size and a JSON view of the bytes.
 */
using System;
using MELDEMEX.Logging.Contracts;
using MessagePack;

namespace Examples
{
    /// <summary>
    /// 002: packs log settings with an Elasticsearch and a Splunk target.
    /// </summary>
    public static class LoggingExample
    {
        public static void Run()
        {
            var settings = new LogSettings { Level = LogLevel.Info };
            var elastic = new ElasticSearchSettings { Host = "localhost", Port = 9200, IsEnabled = true };
            // ExtraFields is used without being assigned, so it comes already created with the
            // settings object.
            elastic.ExtraFields["service"] = "scanner";
            settings.Targets.Add(elastic);
            settings.Targets.Add(new SplunkSettings { Host = "localhost", Port = 8088, IsStructured = true });

            byte[] packed = MessagePackSerializer.Serialize(settings);
            Console.WriteLine($"Packed into {packed.Length} bytes:");
            // ConvertToJson reads the packed bytes without the settings types, so it shows the
            // keys and values exactly as they were packed.
            Console.WriteLine(MessagePackSerializer.ConvertToJson(packed));
        }
    }
}
