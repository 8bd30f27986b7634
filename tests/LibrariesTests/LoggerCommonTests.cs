/*
 * Tests ConfiguredMicrosoftLogger and the Dump extension against CapturingLoggerProvider, reading
 * the captured level and text of each write. The cases cover level filtering and the force flag,
 * UserAction with and without a prefix, cloning, exception logging, and JSON dumps at Trace.
 */
using System;
using Logger.Common;
using Microsoft.Extensions.Logging;
using Xunit;

namespace LibrariesTests
{
    public class LoggerCommonTests
    {
        [Fact]
        public void LevelsLogOnlyWhenEnabledUnlessForced()
        {
            // With Warning as the minimum, Trace, Debug and Info are disabled at the provider.
            var (inner, provider) = CapturingLoggerProvider.Create(LogLevel.Warning);
            var logger = new ConfiguredMicrosoftLogger(inner);

            logger.Trace("t");
            logger.Debug("d");
            logger.Info("i");
            logger.Warn("w");
            logger.Error("e");
            logger.Fatal("f");
            logger.Debug("forced", force: true);

            Assert.False(logger.IsInfoEnabled);
            Assert.True(logger.IsWarnEnabled);
            // Fatal is written at Critical, and force: true writes a Debug entry even though Debug
            // is disabled.
            Assert.Equal(new[] { (LogLevel.Warning, "w"), (LogLevel.Error, "e"), (LogLevel.Critical, "f"), (LogLevel.Debug, "forced") },
                provider.Entries);
        }

        [Fact]
        public void UserActionNeedsPrefixAndCloneDropsIt()
        {
            var (inner, provider) = CapturingLoggerProvider.Create(LogLevel.Trace);
            // UserAction writes at Information only on a logger given a prefix, and puts that
            // prefix before the text.
            var logger = new ConfiguredMicrosoftLogger(inner, "[user] ");
            logger.Properties["IsExtensivelyLog"] = false;
            logger.Properties["other"] = 1;

            logger.UserAction("saved");
            // The clone has its own Properties, so removing "other" from it leaves the original's
            // key in place; its UserAction reaches no entry.
            var clone = (Logger.Common.ILogger)logger.Clone("copy");
            clone.UserAction("ignored");
            clone.Properties.Remove("other");

            Assert.Equal(new[] { (LogLevel.Information, "[user] saved") }, provider.Entries);
            Assert.True(clone.IsExtensivelyLog);
            Assert.True(logger.Properties.ContainsKey("other"));
            // A fresh logger reports IsExtensivelyLog as false, yet the clone reports true.
            Assert.False(new ConfiguredMicrosoftLogger(inner).IsExtensivelyLog);
        }

        [Fact]
        public void ErrorWithExceptionLogsItsMessage()
        {
            var (inner, provider) = CapturingLoggerProvider.Create(LogLevel.Trace);

            new ConfiguredMicrosoftLogger(inner).Error(new InvalidOperationException("boom"));

            Assert.Equal((LogLevel.Error, "boom"), provider.Entries[0]);
        }

        [Fact]
        public void DumpLogsJsonAtTrace()
        {
            var (inner, provider) = CapturingLoggerProvider.Create(LogLevel.Trace);

            inner.Dump(new { Name = "x" });
            // Without a message the text is "Object dump:" and the JSON; a null object is shown as
            // {EMPTY}.
            inner.Dump("Null:", (object)null);

            Assert.Equal(new[] { (LogLevel.Trace, "Object dump:  {\"Name\":\"x\"}"), (LogLevel.Trace, "Null: {EMPTY}") },
                provider.Entries);
            // A whitespace-only message is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => inner.Dump(" ", 1));
        }

        [Fact]
        public void DumpSkipsWhenTraceIsOff()
        {
            // Debug as the minimum disables Trace, so Dump writes nothing.
            var (inner, provider) = CapturingLoggerProvider.Create(LogLevel.Debug);

            inner.Dump("Data:", 5);

            Assert.Empty(provider.Entries);
        }
    }
}
