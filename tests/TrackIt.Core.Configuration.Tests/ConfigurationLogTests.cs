/*
 * Tests ConfigurationLog: the Info, Warn and Error calls append lines to Configuration.log in the
 * application base directory, and the event calls write event log entries. Each test tags its
 * messages with a fresh GUID and keeps only the lines holding it, so lines from earlier runs do
 * not count.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    public class ConfigurationLogTests
    {
        [Fact]
        public void WritesLinesToItsLogFile()
        {
            // The "N" format gives 32 hex digits without hyphens, so the tag needs no escaping.
            string id = Guid.NewGuid().ToString("N");
            ConfigurationLog.Info("info " + id);
            ConfigurationLog.Warn("warn " + id);
            ConfigurationLog.Error("error " + id);
            ConfigurationLog.Error(new InvalidOperationException("failure " + id), "context " + id);

            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration.log"))
                .Where(line => line.Contains(id)).ToArray();
            // Info and Warn must be enabled in the configuration, or their lines would be skipped
            // and the count would fall below four.
            Assert.Equal(4, lines.Length);
            Assert.Contains("Info", lines[0]);
            Assert.Contains("Warn", lines[1]);
            Assert.Contains("Error", lines[2]);
            Assert.Contains(" - Details: ", lines[2]);
            // The exception's text, type name first, ends up on the line.
            Assert.Contains("System.InvalidOperationException: failure " + id, lines[3]);
        }

        [Fact]
        public void WritesEventEntries()
        {
            // Mono's local event log writes each entry as a file under the given folder, and the
            // test reads the entries back from there.
            string eventLogType = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
            Assert.True(eventLogType != null && eventLogType.StartsWith("local:"), "run with MONO_EVENTLOG_TYPE=local:<folder>");
            string id = Guid.NewGuid().ToString("N");

            ConfigurationLog.WindowsEventError("event " + id);
            ConfigurationLog.WindowsEventErrorForce("forced " + id);
            ConfigurationLog.WindowsEventInfo("info " + id);

            string[] entries = Directory.GetFiles(eventLogType.Substring("local:".Length), "*.log", SearchOption.AllDirectories)
                .Select(File.ReadAllText).Where(entry => entry.Contains(id)).ToArray();
            // The unforced calls wrote entries as well, so event logging must be on in the
            // configuration.
            Assert.Equal(3, entries.Length);
            // The forced entry carries "Configuration" as its source.
            Assert.Contains(entries, entry => entry.Contains("forced " + id) && entry.Contains("Source: Configuration"));
        }
    }
}
