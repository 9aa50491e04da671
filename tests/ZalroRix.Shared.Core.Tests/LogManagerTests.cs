using System;
using System.Collections.Generic;
using System.IO;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.Log;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    /// <summary>
    /// Kept in the "UserContext" collection so it never runs in parallel with the other tests that
    /// use the shared singletons.
    /// </summary>
    [Collection("UserContext")]
    public class LogManagerTests
    {
        [Fact]
        public void OnlyTheSwitchedOnLevelsReachTheSinks()
        {
            var received = new List<string>();
            // The sink records the level's declared name with the message, so the assertion checks
            // both the filtering and the name each level is written under.
            LogManager.WriteLog sink = (time, level, type, msg, detail) => received.Add(level.DeclaredName() + ":" + msg);
            LogManager log = LogManager.Instance;
            log.AddLogSink(sink);
            try
            {
                log.LogDebug = false;
                log.LogWarning = false;
                log.WriteLogMsg(LogManager.LogLevel.Debug, LogManager.LogType.Technical, "debug");
                log.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.File, "info");
                log.WriteLogMsg(LogManager.LogLevel.WARNING, LogManager.LogType.Technical, "warning");
                log.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.User, "error");
                log.LogDebug = true;
                log.WriteLogMsg(LogManager.LogLevel.Verbose, LogManager.LogType.Technical, "verbose");

                // With both switches off, Debug and Warning are dropped while Info and Error pass.
                // Once LogDebug is on, Verbose arrives under the name "Debug".
                Assert.Equal(new[] { "Information:info", "Error:error", "Debug:verbose" }, received);
            }
            finally
            {
                // LogManager.Instance is shared, so the sink is removed and the switches are set
                // back to Debug off and Warning on for later tests.
                log.RemoveSink(sink);
                log.LogDebug = false;
                log.LogWarning = true;
            }
        }

        [Fact]
        public void TheLogViewerReadsDetailAndCallStackOfEachEntry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Log" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The writer is disposed before LogFile reads the file, so both entries are
                // written out and the file is closed.
                using (var writer = new XmlLogWriter(dir, "test.xml"))
                {
                    writer.WriteLog(DateTime.Now, LogManager.LogLevel.Error, LogManager.LogType.Technical, "first", "detail one");
                    writer.WriteLog(DateTime.Now, LogManager.LogLevel.Error, LogManager.LogType.Technical, "second", "detail two");
                }

                List<LogEntry> entries = new LogFile(Path.Combine(dir, "test.xml")).LogEntries;

                Assert.Equal(2, entries.Count);
                Assert.Equal("detail one", entries[0].Detail);
                Assert.False(string.IsNullOrEmpty(entries[0].CallStack));
                Assert.Equal("detail two", entries[1].Detail);
                Assert.False(string.IsNullOrEmpty(entries[1].CallStack));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
