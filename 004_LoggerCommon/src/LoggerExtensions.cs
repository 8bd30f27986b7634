/*
 * Adds Trace-level object dumps to any Microsoft logger. The label-free overload passes a default
 * label to the labelled one, which serializes the data with Json.NET only when Trace is on.
 */
using System;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Logger.Common
{
    public static class LoggerExtensions
    {
        public static void Dump<T>(this Microsoft.Extensions.Logging.ILogger logger, T data)
        {
            logger.Dump("Object dump: ", data);
        }

        public static void Dump<T>(this Microsoft.Extensions.Logging.ILogger logger, string message, T data)
        {
            // A blank label throws even when Trace is off.
            if (string.IsNullOrWhiteSpace(message))
                throw new ArgumentNullException(nameof(message));

            if (logger.IsEnabled(LogLevel.Trace))
            {
                string jsonData = null;
                try
                {
                    jsonData = data != null ? JsonConvert.SerializeObject(data) : null;
                    // Dump("Order", null) logs "Order {EMPTY}". If serialization throws, jsonData
                    // stays null and only "Order " is logged.
                    jsonData = !string.IsNullOrWhiteSpace(jsonData) ? jsonData : "{EMPTY}";
                }
                catch (Exception)
                {
                    // ignored
                }

                logger.LogTrace(message + " " + jsonData);
            }
        }
    }
}
