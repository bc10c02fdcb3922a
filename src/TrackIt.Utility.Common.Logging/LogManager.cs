using System;
using System.Diagnostics;
using System.IO;

namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Writes log entries as configured: a line per entry to the log file, and entries to the
    /// event log.
    /// </summary>
    public class LogManager
    {
        private static readonly object FileLock = new object();

        private readonly LoggingConfiguration _configuration;

        public LogManager(LoggingConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Appends a line to the log file when file logging is on; Info and Warn entries only when
        /// their level is enabled, Error entries always.
        /// </summary>
        public void Log(LoggingLevel level, string category, object originator, string source, Exception exception, string message)
        {
            if (!_configuration.EnableFileLogging
                || (level == LoggingLevel.Info && !_configuration.EnableInfoLogging)
                || (level == LoggingLevel.Warn && !_configuration.EnableWarnLogging))
            {
                return;
            }

            string line = String.Join(" ", DateTime.Now.ToString("o"), level, category, originator, source, message, exception)
                .Replace(Environment.NewLine, " ");
            lock (FileLock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _configuration.LogFileRootName + ".log"),
                    line + Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes an event log entry when event logging is on.
        /// </summary>
        public void LogWindowsEvent(EventLogEntryType type, string message, Exception exception)
        {
            if (_configuration.EnableWindowsEventsLogging)
            {
                LogWindowsEventForce(type, message, exception);
            }
        }

        /// <summary>
        /// Writes an event log entry, with the log file's root name as its source.
        /// </summary>
        public void LogWindowsEventForce(EventLogEntryType type, string message, Exception exception)
        {
            EventLog.WriteEntry(_configuration.LogFileRootName, exception == null ? message : message + Environment.NewLine + exception, type);
        }
    }

    /// <summary>
    /// The shared log, written to the file named by LoggingConstants.DefaultLogFileRootName.
    /// </summary>
    public static class Log
    {
        private static readonly LogManager SharedLogManager = new LogManager(new LoggingConfiguration
        {
            LogFileRootName = LoggingConstants.DefaultLogFileRootName,
            EnableFileLogging = true
        });

        public static void Error(string format, params object[] args)
        {
            SharedLogManager.Log(LoggingLevel.Error, null, null, null, null, String.Format(format, args));
        }
    }
}
