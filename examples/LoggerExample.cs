/*
 * Wraps a console logger whose minimum level is Information in ConfiguredMicrosoftLogger, then
 * writes at several levels and through a clone and a Dump call. The printed lines show which
 * messages get through.
 */
using System;
using Logger.Common;
using Microsoft.Extensions.Logging;

namespace Examples
{
    /// <summary>
    /// 004: the configured logger over the console logger, with Information as the lowest level.
    /// </summary>
    public static class LoggerExample
    {
        public static void Run()
        {
            // The factory is disposed at the end of the block, which also disposes the console
            // provider it owns.
            using (var factory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Information).AddSimpleConsole()))
            {
                // The category is the string "example", and the simple console output labels each
                // message with it.
                var inner = factory.CreateLogger("example");
                var logger = new ConfiguredMicrosoftLogger(inner, "[user action] ");
                logger.Debug("not shown: Debug is off");
                logger.Info("shown at Information");
                logger.UserAction("opened the project");
                logger.Clone("copy").UserAction("not shown: the copy has no prefix");
                inner.Dump("not shown: Dump logs at Trace", new { Project = "demo" });
                Console.WriteLine($"Debug enabled: {logger.IsDebugEnabled}, Warn enabled: {logger.IsWarnEnabled}");
            }
        }
    }
}
