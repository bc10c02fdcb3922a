/*
 * Exposes the logging settings as typed, read-only properties over the component root section that
 * the configuration data handler holds for the logging namespace. Each property reads its
 * parameter or attribute from ComponentRootSection on every access, so it reflects whatever
 * section the base class currently holds. Several properties apply their own defaults and limits.
 * Saving is refused with NotSupportedException, and GetDefaultValues hands back a new instance of
 * this handler.
 */
using System;
using System.Collections.ObjectModel;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.Configuration
{
    internal class RampLoggingConfigurationHandler : ConfigurationDataHandler
    {
        /// <summary>
        /// Passed to the base constructor by the only constructor.
        /// </summary>
        private const string LoggingConfigurationNamespace = "TrackIt.Utility.Common.Logging";

        #region Properties
        #region Logging Element Values
        public string LogRecordSeparator
        {
            get
            {
                // Read from the value attribute of the recordSeparator parameter, with no fallback
                // applied here.
                return this.ComponentRootSection.GetAttributeValue("recordSeparator", "value");
            }
        }

        public bool IsFileLoggingEnabled
        {
            get
            {
                return this.IsEnabled("enableFileLogging");
            }
        }

        public bool IsFilePerProcessEnabled
        {
            get
            {
                return this.IsEnabled("useLogFilePerProcess");
            }
        }

        public bool IsAsynchronousFileWritesEnabled
        {
            get
            {
                return this.IsEnabled("enableAsynchFileWrites");
            }
        }

        public string LogFileName
        {
            get
            {
                // Falls back to the logging library's default log file root name when the
                // attribute comes back empty or null.
                string logFileNameString = this.ComponentRootSection.GetAttributeValue("logFileName", "value", false);


                if(ValueUtility.IsEmptyOrNullString(logFileNameString))
                {
                    logFileNameString = TrackIt.Utility.Common.Logging.LoggingConstants.DefaultLogFileRootName;
                }

                return logFileNameString;
            }
        }

        public int NumberOfRolloverFiles
        {
            get
            {
                // Starts at 0 and stays there for a missing, non-numeric, zero or negative value,
                // while positive values are capped at 5; for example, "3" gives 3, "8" gives 5,
                // and "-1" or "abc" gives 0.
                int numberOfRolloverFiles = 0;

                string numberOfRolloverFilesString = this.ComponentRootSection.GetAttributeValue("maximumNumberOfRolloverFiles", "value", false);

                if(ValueUtility.IsNotEmptyOrNullString(numberOfRolloverFilesString))
                {
                    int intValue = 0;
                    if(int.TryParse(numberOfRolloverFilesString, out intValue))
                    {
                        if(intValue > 0)
                        {
                            if(intValue <= 5)
                            {
                                numberOfRolloverFiles = intValue;
                            }
                            else
                            {
                                numberOfRolloverFiles = 5;
                            }
                        }
                    }
                }

                return numberOfRolloverFiles;
            }
        }

        public long LogFileRollSize
        {
            get
            {
                // Defaults to 10,000,000 bytes; any value that parses as a long replaces it,
                // including zero or a negative number.
                long logFileRollSize = 10000000;
                string logFileRollSizeString = this.ComponentRootSection.GetAttributeValue("logFileRollSize", "value");

                long logFileRollSizeLong = 0;
                if(ValueUtility.IsNotEmptyOrNullString(logFileRollSizeString)
                    && long.TryParse(logFileRollSizeString, out logFileRollSizeLong))
                {
                    logFileRollSize = logFileRollSizeLong;
                }
                else
                {
                    // An empty value and an unparsable one are both logged here before the default
                    // is used, so a missing setting writes an error each time the property is
                    // read.
                    Log.Error("Invalid log file roll size: {0}. Using default size.", logFileRollSizeString);
                }

                return logFileRollSize;
            }
        }

        public bool IsConsoleOutputEnabled
        {
            get
            {
                return this.IsEnabled("enableConsoleOutput");
            }
        }

        public bool IsTraceOutputEnabled
        {
            get
            {
                return this.IsEnabled("enableTraceOutput");
            }
        }

        public bool IsInfoEnabled
        {
            get
            {
                return this.IsEnabled("enableLoggingInfo");
            }
        }

        public bool IsDebugEnabled
        {
            get
            {
                return this.IsEnabled("enableLoggingDebug");
            }
        }

        public bool IsTimingEnabled
        {
            get
            {
                return this.IsEnabled("enableLoggingTiming");
            }
        }

        public bool IsWarnEnabled
        {
            get
            {
                return this.IsEnabled("enableLoggingWarn");
            }
        }

        public bool IsAsynchronousConsoleWritesEnabled
        {
            get
            {
                return this.IsEnabled("enableAsynchConsoleWrites");
            }
        }

        public bool IsOriginatorTraceEnabled
        {
            get
            {
                return this.IsEnabled("enableOriginatorTrace");
            }
        }

        public Collection<string> CategoryFilterCollection
        {
            get
            {
                // The explicit cast throws InvalidCastException if the parameter exists with
                // another type; when the parameter is absent, a new empty collection is returned
                // on each read.
                ListConfigurationParameter categorieslist = (ListConfigurationParameter)this.ComponentRootSection.GetParameter("loggingCategoriesList");

                if(categorieslist != null)
                {
                    return categorieslist.Value;
                }
                else
                {
                    return new Collection<string>();
                }
            }
        }

        public Collection<string> AssemblyFilterCollection
        {
            get
            {
                // Same rule as CategoryFilterCollection: an absent parameter gives a fresh empty
                // collection, and a wrong type throws.
                ListConfigurationParameter assemblyList = (ListConfigurationParameter)this.ComponentRootSection.GetParameter("loggingAssembliesList");

                if(assemblyList != null)
                {
                    return assemblyList.Value;
                }
                else
                {
                    return new Collection<string>();
                }
            }
        }

        public Collection<string> FilesPerLevelCollection
        {
            get
            {
                // Read from useLogFilePerLevel by the same rule as the other two lists.
                ListConfigurationParameter fileLogLevelsList = (ListConfigurationParameter)this.ComponentRootSection.GetParameter("useLogFilePerLevel");

                if(fileLogLevelsList != null)
                {
                    return fileLogLevelsList.Value;
                }
                else
                {
                    return new Collection<string>();
                }
            }
        }

        public bool IsEmailOnErrorEnabled
        {
            get
            {
                return this.IsEnabled("enableEmailOnError");
            }
        }

        public string EmailOnErrorServerHost
        {
            get
            {
                // The error and fatal mail settings share this single emailServerHostIP value.
                return this.ComponentRootSection.GetAttributeValue("emailServerHostIP", "value");
            }
        }

        public string EmailOnErrorFromAddress
        {
            get
            {
                // Sender, recipient and subject are attributes on the enableEmailOnError parameter
                // itself rather than separate parameters.
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnError", "from");
            }
        }

        public string EmailOnErrorToAddress
        {
            get
            {
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnError", "to");
            }
        }

        public string EmailOnErrorSubject
        {
            get
            {
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnError", "subject");
            }
        }

        public bool IsEmailOnFatalEnabled
        {
            get
            {
                return this.IsEnabled("enableEmailOnFatal");
            }
        }

        public string EmailOnFatalServerHost
        {
            get
            {
                return this.ComponentRootSection.GetAttributeValue("emailServerHostIP", "value");
            }
        }

        public string EmailOnFatalFromAddress
        {
            get
            {
                // As for errors, these are attributes on the enableEmailOnFatal parameter.
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnFatal", "from");
            }
        }

        public string EmailOnFatalToAddress
        {
            get
            {
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnFatal", "to");
            }
        }

        public string EmailOnFatalSubject
        {
            get
            {
                return this.ComponentRootSection.GetAttributeValue("enableEmailOnFatal", "subject");
            }
        }
        #endregion Logging Element Values
        #endregion /Properties

        #region Constructors
        /// <summary>
        /// The only constructor, binding the handler to the logging namespace.
        /// </summary>
        public RampLoggingConfigurationHandler() : base(LoggingConfigurationNamespace) { }
        #endregion /Constructors

        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // Any attempt to save through this handler fails, so it can read logging settings but
            // never write them.
            throw new NotSupportedException("Ramp logging configuration does not support saving changes at this time");
        }

        public override ConfigurationDataHandler GetDefaultValues()
        {
            // Returns a fresh handler bound to the same logging namespace.
            return new RampLoggingConfigurationHandler();
        }
    }
}
