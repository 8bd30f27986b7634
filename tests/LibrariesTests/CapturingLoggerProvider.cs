/*
 * Captures log output for assertions. One object acts as both provider and logger, and every
 * category shares it, so all writes land in one ordered Entries list. Create wraps it in a
 * LoggerFactory whose own minimum is Trace, which leaves MinEnabled as the only level filter.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace LibrariesTests
{
    /// <summary>
    /// Records what reaches it; its loggers report as enabled only the levels from MinEnabled up.
    /// </summary>
    public sealed class CapturingLoggerProvider : ILoggerProvider, ILogger
    {
        public LogLevel MinEnabled { get; set; } = LogLevel.Trace;
        public List<(LogLevel Level, string Text)> Entries { get; } = new List<(LogLevel, string)>();

        /// <summary>
        /// Every category returns this same instance, so entries from all loggers share one list.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => this;
        public void Dispose() { }
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => logLevel >= MinEnabled;

        /// <summary>
        /// The formatter runs at once, so each entry keeps the final text at the moment of the
        /// call.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
            Func<TState, Exception, string> formatter) => Entries.Add((logLevel, formatter(state, exception)));

        public static (ILogger Logger, CapturingLoggerProvider Provider) Create(LogLevel minEnabled)
        {
            var provider = new CapturingLoggerProvider { MinEnabled = minEnabled };
            // The factory minimum of Trace passes every level, so what gets through is decided by
            // IsEnabled against MinEnabled.
            var factory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Trace).AddProvider(provider));
            return (factory.CreateLogger("test"), provider);
        }
    }
}
