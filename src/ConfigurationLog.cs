/*
 * Provides static logging for the configuration code through one LogManager, built in the static
 * constructor from appSettings. The settings give a log file root name, with a default when unset,
 * and a switch for Windows event logging. File, info and warn logging are always on. Error
 * messages without an exception get the caller's stack trace appended. If writing the error fails,
 * the message and the failure go to the Windows event log instead.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.Configuration
{
    public static class ConfigurationLog
    {
        private static LogManager _configurationLogManager;
        public static LogManager ConfigurationLogManager
        {
            get
            {
                return _configurationLogManager;
            }
        }

        static ConfigurationLog()
        {
            Boolean enableEventLogging = false;

            // Only a value that Boolean.TryParse accepts as true, such as "true" in any letter
            // case, turns event logging on; a missing or unparseable value leaves it off.
            String enableEventLoggingValue = ConfigurationManager.AppSettings["EnableLoggingToEventLog"];
            if (enableEventLoggingValue != null)
            {
                Boolean result = false;
                if (Boolean.TryParse(enableEventLoggingValue, out result))
                {
                    enableEventLogging = result;
                }
                else
                {
                    enableEventLogging = false;
                }
            }

            String logName = ConfigurationManager.AppSettings["ConfigurationLogFileName"];
            // A null or empty setting falls back to the fixed root name.
            if (logName.IsEmptyOrNullString())
            {
                logName = "Track-It-Configuration";
            }


            LoggingConfiguration configuration = new LoggingConfiguration();
            configuration.LogFileRootName = logName;
            configuration.EnableFileLogging = true;
            configuration.EnableInfoLogging = true;
            configuration.EnableWarnLogging = true;
            configuration.EnableWindowsEventsLogging = enableEventLogging;
            configuration.OrginatorTraceDiscriminator = "ConfigurationLog";

            _configurationLogManager = new LogManager(configuration);
        }

        public static void Info(String message)
        {

            ConfigurationLogManager.Log(LoggingLevel.Info, null, null, null, null, message);

        }
        public static void Warn(String message)
        {
            ConfigurationLogManager.Log(LoggingLevel.Warn, null, null, null, null, message);
        }

        public static void Error(String message)
        {
            // Both single-argument overloads route through the two-argument Error, passing null
            // for the part they lack.
            Error(null, message);
        }

        public static void Error(Exception exception)
        {
            Error(exception, null);
        }

        public static void Error(Exception exception, String message)
        {
            try
            {
                // With no exception there is no stack to record, so the caller's stack trace is
                // appended: Error("x") logs "x - Details: " followed by a newline and the trace.
                if (exception == null)
                {
                    String stackTrace = ErrorUtility.GetCallerStackTrace(5);
                    message = message + " - Details: " + Environment.NewLine + stackTrace;
                }

                ConfigurationLogManager.Log(LoggingLevel.Error, null, null, null, exception, message);
            }
            catch (Exception e)
            {
                // If logging itself throws, the message goes to the Windows event log with the
                // failure's message and stack trace, so the error is not lost.
                String errorDetails = String.Format("{0}. Details: {1} - {2}", message, e.Message, e.StackTrace);
                WindowsEventError(errorDetails);
            }
        }

        public static void WindowsEventError(String message)
        {
            ConfigurationLogManager.LogWindowsEvent(EventLogEntryType.Error, message, null);
        }

        public static void WindowsEventErrorForce(String message)
        {
            ConfigurationLogManager.LogWindowsEventForce(EventLogEntryType.Error, message, null);
        }

        public static void WindowsEventInfo(String message)
        {
            ConfigurationLogManager.LogWindowsEvent(EventLogEntryType.Information, message, null);
        }
    }
}
