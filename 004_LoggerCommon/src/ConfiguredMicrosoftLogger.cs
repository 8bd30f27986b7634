/*
 * Wraps a Microsoft.Extensions.Logging logger in the program's own ILogger: the three core logging
 * members pass straight through, and level-named helpers sit on top. Each helper writes only when
 * force is true or the matching IsXEnabled property, which asks the wrapped logger, says that
 * level is on; Warn maps to LogWarning and Fatal to LogCritical. A per-instance property
 * dictionary is exposed to callers, copied into clones, and read for one flag key. User actions go
 * out at Information level behind a configured prefix.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;


namespace Logger.Common
{
    public class ConfiguredMicrosoftLogger : ILogger
    {
        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        private readonly Dictionary<string, object> _properties;
        private readonly string _userActionPrefix;


        /// <summary>
        /// A null logger throws ArgumentNullException at once; a null or empty userActionPrefix is
        /// allowed but makes UserAction write nothing.
        /// </summary>
        public ConfiguredMicrosoftLogger(Microsoft.Extensions.Logging.ILogger logger, string userActionPrefix=null)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _properties = new Dictionary<string, object>();
            _userActionPrefix = userActionPrefix;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state,
            Exception exception, Func<TState, Exception, string> formatter)
        {
            _logger.Log(logLevel, eventId, state, exception, formatter);
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return _logger.IsEnabled(logLevel);
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return _logger.BeginScope(state);
        }

        public bool IsTraceEnabled => _logger.IsEnabled(LogLevel.Trace);
        public bool IsDebugEnabled => _logger.IsEnabled(LogLevel.Debug);
        public bool IsInfoEnabled => _logger.IsEnabled(LogLevel.Information);
        public bool IsWarnEnabled => _logger.IsEnabled(LogLevel.Warning);
        public bool IsErrorEnabled => _logger.IsEnabled(LogLevel.Error);
        public bool IsFatalEnabled => _logger.IsEnabled(LogLevel.Critical);



        /// <summary>
        /// Returns the live dictionary rather than a copy, so entries that callers add are seen by
        /// IsExtensivelyLog and copied by Clone.
        /// </summary>
        public IDictionary<string, object> Properties => _properties;

        public void Trace(string message, bool force = false)
        {
            // Force skips only this class's level check; the call still goes through the wrapped
            // logger's own pipeline.
            if (force || IsTraceEnabled)
                _logger.LogTrace(message);
        }

        public void Debug(string message, bool force = false)
        {
            if (force || IsDebugEnabled)
                _logger.LogDebug(message);
        }

        public void Debug(Exception ex, string message,bool force = false)
        {
            if (force || IsDebugEnabled)
                _logger.LogDebug(ex, message);
        }


        public void Warn(string message, bool force = false)
        {
            if (force || IsWarnEnabled)
                _logger.LogWarning(message);
        }

        public void Error(string message, bool force = false)
        {
            if (force || IsErrorEnabled)
                _logger.LogError(message);
        }

        /// <summary>
        /// The exception's Message becomes the log text, so a null ex throws NullReferenceException
        /// whenever the level is on or force is set.
        /// </summary>
        public void Error(Exception ex, bool force = false)
        {
            if (force || IsErrorEnabled)
                _logger.LogError(ex, ex.Message);
        }

        public void Error(Exception ex, string message, bool force = false)
        {
            if (force || IsErrorEnabled)
                _logger.LogError(ex, message);
        }

        public void Fatal(string message, bool force = false)
        {
            if (force || IsFatalEnabled)
                _logger.LogCritical(message);
        }

        public void Fatal(Exception ex, string message, bool force = false)
        {
            if (force || IsFatalEnabled)
                _logger.LogCritical(ex, message);
        }

        public void Info(string message, bool force = false)
        {
            if (force || IsInfoEnabled)
                _logger.LogInformation(message);
        }

     

        /// <summary>
        /// With prefix "UA: " and message "Saved", this logs "UA: Saved" at Information level
        /// through Info, with the same force. With no prefix, the message is dropped even when
        /// force is true.
        /// </summary>
        public void UserAction(string message, bool force = false)
        {
            if(!string.IsNullOrEmpty(_userActionPrefix))
                Info(_userActionPrefix + message,force);
        }

        /// <summary>
        /// The clone shares the same wrapped logger and gets a shallow copy of the properties, so
        /// values are shared by reference. It is built with no prefix, so its UserAction writes
        /// nothing.
        /// </summary>
        public ILogger Clone(string clonedLoggerName)
        {
            var clone = new ConfiguredMicrosoftLogger(_logger, null);
            foreach (var pair in _properties)
            {
                clone.Properties[pair.Key] = pair.Value;
            }

            return clone;
        }


        /// <summary>
        /// Only the key's presence counts; a stored value of false or null still makes this true.
        /// </summary>
        public bool IsExtensivelyLog => _properties.ContainsKey("IsExtensivelyLog");
    }
}
