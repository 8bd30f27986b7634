/*
 * Sets the contract for the program's loggers. It extends Microsoft's ILogger, so every
 * implementation also provides Log, IsEnabled and BeginScope, and adds level checks, level-named
 * writers, a property bag, user-action logging, cloning and an extensive-logging flag.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Logger.Common
{
    public interface ILogger:Microsoft.Extensions.Logging.ILogger
    {
        bool IsTraceEnabled { get; }
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }

        IDictionary<string, object> Properties { get; }

        /// <summary>
        /// In the writers below, force asks the implementation to write even when its level check
        /// says the level is off.
        /// </summary>
        void Trace(string message, bool force = false);
        void Debug(string message, bool force = false);
        void Debug(Exception ex, string message,bool force=false);

        void Warn(string message, bool force = false);
        void Error(string message, bool force = false);
        void Error(Exception ex, bool force = false);
        void Error(Exception ex, string message, bool force = false);
        void Fatal(string message, bool force = false);
        void Fatal(Exception ex, string message, bool force = false);
        void Info(string message, bool force = false);


        void UserAction(string message, bool force = false);

        ILogger Clone(string clonedLoggerName);

        bool IsExtensivelyLog { get; }
    }
}
