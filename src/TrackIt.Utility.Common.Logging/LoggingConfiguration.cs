using System;
using System.Collections.ObjectModel;

namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Settings of a LogManager.
    /// </summary>
    [Serializable]
    public class LoggingConfiguration
    {
        public string LogRecordSeparator { get; set; }

        public bool EnableOriginatorTrace { get; set; }

        public string OrginatorTraceDiscriminator { get; set; }

        public bool EnableConsoleOutput { get; set; }

        public bool EnableTraceOutput { get; set; }

        public bool EnableInfoLogging { get; set; }

        public bool EnableDebugLogging { get; set; }

        public bool EnableTimingLogging { get; set; }

        public bool EnableWarnLogging { get; set; }

        public bool EnableAsynchrounousConsoleWrites { get; set; }

        /// <summary>
        /// The log file is this name with ".log" in the application base directory.
        /// </summary>
        public string LogFileRootName { get; set; }

        public bool EnableFileLogging { get; set; }

        public bool EnableLogFilePerProcess { get; set; }

        public bool EnableAsynchronousFileWrites { get; set; }

        public long LogFileRolloverBytes { get; set; }

        public int NumberOfRolloverFiles { get; set; }

        public bool EnableWindowsEventsLogging { get; set; }

        public Collection<string> LoggingCategoriesFilterCollection { get; set; }

        public Collection<string> LoggingAssembliesFilterCollection { get; set; }

        /// <summary>
        /// The levels that are logged to a file of their own.
        /// </summary>
        public Collection<string> LoggingFilesPerLevelCollection { get; set; }

        public bool EnableEmailOnErrorLevel { get; set; }

        public string EmailOnErrorServerHost { get; set; }

        public string EmailOnErrorFromAddress { get; set; }

        public string EmailOnErrorToAddress { get; set; }

        public string EmailOnErrorSubject { get; set; }

        public bool EnableEmailOnFatalLevel { get; set; }

        public string EmailOnFatalServerHost { get; set; }

        public string EmailOnFatalFromAddress { get; set; }

        public string EmailOnFatalToAddress { get; set; }

        public string EmailOnFatalSubject { get; set; }
    }

    public enum LoggingLevel
    {
        Info,
        Warn,
        Error
    }

    public static class LoggingConstants
    {
        /// <summary>
        /// Root name of the log file when the configuration names none.
        /// </summary>
        public const string DefaultLogFileRootName = "Application";
    }
}
