using System;

using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;

using TrackIt.Framework.Component;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// This is the base configuration for all RAMP (Remoting-Aware Managed Platform) components. 
	/// This is referring to only those components which completely respect the dynamic information 
	/// defined in the RAMP Deployment.xml file and bootstrap the entire sequence of this platform. 
	/// In other words, a configuration base for all those components which are developed and 
	/// comply the BootStrapper framework.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 10.0.5.0     5/8/2007      Initial version.
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// </history>
	public static class RampComponentConfiguration
	{

		/// <summary>
		/// When empty, this process counts as a local configuration reader and not as a remote
		/// client.
		/// </summary>
		private static string _remoteServiceName = String.Empty;

		
		/// <summary>
		/// Gets the remote service that clients of this assembly can connect into. It should be the same
		/// as the remimg service name configured for the assembly/namespace.
		/// </summary>
		public static string RemoteServiceName
		{
			get
			{
				return _remoteServiceName;
			}

			set
			{
				_remoteServiceName = value;
			}
		}

		/// <summary>
		/// Gets whether this assembly is being used by a client that needs to consume data 
		/// from a remote Ramp Service.
		/// </summary>
		public static bool IsRemoteServiceClient
		{
			get
			{
				// Any non-empty name switches locator building to the remote form for every
				// component except the framework one.
				return RemoteServiceName.IsNotEmptyOrNullString();
			}
		}

		
		/// <summary>
		/// Gets a reference to the <see cref="ConfigurationSection"/> object for the Ramp
		/// Framework API namespace.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision #  Date        Description
		/// 10.0.5.0    5/8/2007    Initial version.
		/// </history>
		public static ConfigurationSection GetComponentFrameworkConfigurationSection()
		{
			// The framework namespace always resolves to the local locator; see
			// GetComponentConfigurationLocator.
			return RampComponentConfiguration.GetComponentConfiguration(FrameworkComponentNamespace);
		}

		/// <summary>
		/// Taken from the IComponent type, so moving that interface to another namespace changes
		/// this key.
		/// </summary>
		private static readonly string FrameworkComponentNamespace = typeof(IComponent).Namespace;

		/// <summary>
		/// Gets a configuration parameter that describes parts of the Deployment spec.
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <returns></returns>
		public static ConfigurationParameter GetDeploymentSpec(string componentNamespace)
		{
			// Obtain specified section
			ConfigurationSection componentSection = RampComponentConfiguration.GetComponentConfiguration(componentNamespace);
			// Throws a ConfigurationException if the section cannot be loaded, since
			// GetComponentConfiguration never returns null.
			return GetDeploymentSpec(componentSection);
		}

		/// <summary>
		/// Gets a configuration parameter that describes parts of the Deployment spec.
		/// </summary>
		/// <param name="rootSection"></param>
		/// <returns></returns>
		public static ConfigurationParameter GetDeploymentSpec(ConfigurationSection rootSection)
		{
			// Get spec section and retrieve the deployment spec.
			ConfigurationParameter deploymentSpec = rootSection.GetParameter("deploymentSpec");
			// Null when the section has no "deploymentSpec" parameter; callers must check.
			return deploymentSpec;
		}

		/// <summary>
		/// Gets the section that contains the default component configuration.
		/// </summary>
		/// <param name="componentNamespace"> Component to which configuration individuals belongs. </param>
		/// <returns></returns>
		public static ConfigurationSection GetComponentConfigurationDefault(string componentNamespace)
		{
			// Obtain specified section
			return RampComponentConfiguration.GetComponentConfiguration(componentNamespace + ".Default");
		}

		/// <summary>
		/// Gets the section that contains component configuration in a local configuration object.
		/// The configuration object is instantiated following this sequence:
		/// 
		/// - Obtains the local instance of the RAMP Configuration Service.
		/// - Interrogates the configuration service for the current configuration of the host that the
		///   component being initialized is running in.
		/// </summary>
		/// <param name="componentNamespace">
		///  locator spec is built up on the component namespace following this format
		///  "Type.Name" so taking Configuration.Ramp section as an example, the locator spec
		///  or key to retrieve it would look like "Ramp.TrackIt.Ramp.Configuration".
		/// </param>
		/// <returns></returns>
		/// <history>
		/// Revision #       Date          Description
		/// 7.7.5.0          7/19/05       Initial version.
		/// 10.5.0           7/16/08       Add try/catch block to catch and log any exception from
		///                                configuration service.
		/// 10.0.5.46        11/20/2007    Modified to accept minified configuration files.
		/// </history>
		public static ConfigurationSection GetComponentConfiguration(string componentNamespace)
		{
			// Uses the local locator unless this process is a remote service client.
			return RampComponentConfiguration.GetComponentConfiguration(componentNamespace, false);
		}

		/// <summary>
		/// Obtains the remote Ramp configuration section for the specified component namespace.
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <returns></returns>
		public static ConfigurationSection GetComponentRemoteConfiguration(string componentNamespace)
		{
			// Reads the component's local deployment spec to find a remoting service and host and,
			// if one is named, loads from that host.
			return RampComponentConfiguration.GetComponentConfiguration(componentNamespace, true);
		}

		/// <summary>
		/// Gets the section that contains component configuration in a local configuration object.
		/// The configuration object is instantiated following this sequence:
		/// 
		/// - Obtains the local instance of the RAMP Configuration Service.
		/// - Interrogates the configuration service for the current configuration of the host that the
		///   component being initialized is running in.
		/// </summary>
		/// <param name="componentNamespace">
		///  locator spec is built up on the component namespace following this format
		///  "Type.Name" so taking Configuration.Ramp section as an example, the locator spec
		///  or key to retrieve it would look like "Ramp.TrackIt.Ramp.Configuration".
		/// </param>
		/// <returns></returns>
		/// <history>
		/// Revision #       Date          Description
		/// 9.0.1.2          10/24/08      Added parameter to allow configuration service
		///                                to build up the locator of a Ramp.XXXXNamespace.hostname key.
		///                                Deprecated more limiting key generation policy contained in ResolveRemoteHost method.
		/// 7.7.5.0          7/19/05       Initial version.
		/// 10.5.0           7/16/08       Add try/catch block to catch and log any exception from
		///                                configuration service.
		/// 10.0.5.46        11/20/2007    Modified to accept minified configuration files.
		/// </history>
		public static ConfigurationSection GetComponentConfiguration(string componentNamespace, bool deriveRemoteLocatorFromLocalConfiguration)
		{
			// Stays "N/A" in the error message if the locator could not be built.
			string locatorSpec = "N/A";
			Exception exception = null;
			ConfigurationSection section = null;
			ConfigurationLocator locator = null;

			//begin resource allocation
			try
			{
				using (Configuration configurationService = ConfigurationFactory.GetInstance())
				{
					// Only a non-null section returns normally; a null section drops to the error
					// path below with a null inner exception.
					if (configurationService == null)
					{
						throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError, "Could not obtain reference to Configuration Service. Check app.config content and verify that program is executing in the same directory where all required assemblies reside.");
					}

					// This may itself load the local section when deriving a remote locator, so
					// one call can query the service twice.
					locator = GetComponentConfigurationLocator(configurationService, componentNamespace, deriveRemoteLocatorFromLocalConfiguration);

					if (locator != null)
					{
						locatorSpec = locator.Key;
					}

					section = configurationService.GetRootSection(locator);

					if (section != null)
					{
						//end try protection harness if everything went ok.
						return section;
					}
				}
			}
			catch (Exception e)
			{
				exception = e;
			}

			// Every failure path, including a plain null section, logs and throws; this method
			// never returns null.
			string message = string.Format("{0}  Locator spec = {1}. The Configuration Service may be down or configuration file is missing or invalid.", componentNamespace, locatorSpec);
			ConfigurationLog.Error(exception, message);

			// Throw an exception that is easier to manage than an assertion that crashes the application.
			throw new ConfigurationException(exception, ErrorCode.ComponentInitializationError, message);
		}

		/// <summary>
		/// Saves the component configuration in the Ramp configuration service (local hosted).
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <param name="componentConfigurationSection"></param>
		public static void SaveComponentConfiguration(string componentNamespace, ConfigurationSection componentConfigurationSection)
		{
			RampComponentConfiguration.SaveComponentConfiguration(componentNamespace, componentConfigurationSection, false);
		}

		/// <summary>
		/// Saves the configuration of this component in the remote Ramp configuration service. The remote service being considered
		/// is the one returned by ConfigurationLocatorFactory.RemoteConfigurationService. (see note here).
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <param name="componentConfigurationSection"></param>
		public static void SaveComponentRemoteConfiguration(string componentNamespace, ConfigurationSection componentConfigurationSection)
		{
			RampComponentConfiguration.SaveComponentConfiguration(componentNamespace, componentConfigurationSection, true);
		}

		/// <summary>
		/// Saves the component configuration in the Ramp configuration service.
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <param name="componentConfigurationSection"></param>
		/// <param name="deriveRemoteLocatorFromLocalConfiguration"></param>
		public static void SaveComponentConfiguration(string componentNamespace, ConfigurationSection componentConfigurationSection, bool deriveRemoteLocatorFromLocalConfiguration)
		{
			// must start off with a root section.
			if (componentConfigurationSection == null || (!componentConfigurationSection.IsRoot))
			{
				// Only a root section can be saved; a null section reports an empty name.
				throw new ConfigurationException(ConfigurationErrorCode.InvalidConfigurationSection, componentConfigurationSection != null ? componentConfigurationSection.Name : String.Empty);
			}

			// Remains "N/A" in the message when the failure comes before the locator is built.
			string locatorSpec = "N/A";

			try
			{
				using (Configuration configurationService = ConfigurationFactory.GetInstance())
				{
					if (configurationService == null)
					{
						throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError, "Could not obtain reference to Configuration Service. Check app.config content and verify that program is executing in the same directory where all required assemblies reside.");
					}

					ConfigurationLocator locator = GetComponentConfigurationLocator(configurationService, componentNamespace, deriveRemoteLocatorFromLocalConfiguration);

					if (locator != null)
					{
						locatorSpec = locator.Key;
					}

					// Any failure, including the missing-service exception, is wrapped as a
					// component initialization error.
					configurationService.SetSection(locator, componentConfigurationSection);
				}
			}
			catch (Exception e)
			{
				string message = string.Format("Could not save configuration information for Component {0}  Locator spec = {1}. - The Configuration Service may be down or Component configuration file is incorrect.", componentNamespace, locatorSpec);
				ConfigurationLog.Error(e, message);

				// Throw an exception that is easier to manage than an assertion that crashes the application.
				throw new ConfigurationException(e, ErrorCode.ComponentInitializationError, message);
			}
		}

		private static ConfigurationLocator GetComponentConfigurationLocator(Configuration configurationService, string componentNamespace, bool deriveRemoteLocatorFromLocalConfiguration)
		{
			// The framework's own configuration is always read locally, even for remote clients,
			// since it is what sets up the service connection.
			if (componentNamespace == FrameworkComponentNamespace)
			{
				return ConfigurationLocatorFactory.GetRampConfigurationLocator(componentNamespace);
			}

			ConfigurationLocator locator = null;

			// A process-wide remote service name takes precedence over the derive flag, which is
			// ignored in that case.
			if (RampComponentConfiguration.IsRemoteServiceClient)
			{
				locator = ConfigurationLocatorFactory.GetRampConfigurationLocator(componentNamespace, RemoteServiceName);
			}
			else
			{
				locator = ConfigurationLocatorFactory.GetRampConfigurationLocator(componentNamespace);

				if (deriveRemoteLocatorFromLocalConfiguration)
				{
					// Reads the local section first to learn where the remote copy lives; a
					// missing deployment spec leaves the local locator in place.
					ConfigurationSection section = configurationService.GetRootSection(locator);
					ConfigurationParameter parameter = RampComponentConfiguration.GetDeploymentSpec(section);

					if (parameter != null)
					{
						string serviceName = parameter.GetAttributeValue("RemotingServiceName");

						// Default to local service (none) if remoting service is not explicitly (locally configured).
						if (serviceName.IsNotEmptyOrNullString())
						{
							string serverHostName = parameter.GetAttributeValue("remotingHost");
							locator = ConfigurationLocatorFactory.GetRampConfigurationLocator(componentNamespace, serviceName, serverHostName);
						}
					}
				}
			}

			return locator;
		}

		
		/// <summary>
		/// Gets a LoggingConfiguration object instantiated from the Ramp logging configuration handler.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision #       Date          Description
		/// 11.5.0           7/16/08       Initial version.
		/// </history>
		public static LoggingConfiguration GetLoggingConfiguration()
		{
			LoggingConfiguration configuration = new LoggingConfiguration();
			RampLoggingConfigurationHandler handler = new RampLoggingConfigurationHandler();

			// Setting separator
			configuration.LogRecordSeparator = handler.LogRecordSeparator;

			// Setting trace preferences
			configuration.EnableOriginatorTrace = handler.IsOriginatorTraceEnabled;

			// Setting quantitative console output preferences
			configuration.EnableConsoleOutput = handler.IsConsoleOutputEnabled;
			configuration.EnableTraceOutput = handler.IsTraceOutputEnabled;

			// Setting visual cut-off levels.
			configuration.EnableInfoLogging = handler.IsInfoEnabled;
			configuration.EnableDebugLogging = handler.IsDebugEnabled;
			configuration.EnableTimingLogging = handler.IsTimingEnabled;
			configuration.EnableWarnLogging = handler.IsWarnEnabled;

			// Setting visual manipulation settings
			configuration.EnableAsynchrounousConsoleWrites = handler.IsAsynchronousConsoleWritesEnabled;

			// Setting file logging preferences
			configuration.LogFileRootName = handler.LogFileName;
			configuration.EnableFileLogging = handler.IsFileLoggingEnabled;
			configuration.EnableLogFilePerProcess = handler.IsFilePerProcessEnabled;
			configuration.EnableAsynchronousFileWrites = handler.IsAsynchronousFileWritesEnabled;
			configuration.LogFileRolloverBytes = handler.LogFileRollSize;
			configuration.NumberOfRolloverFiles = handler.NumberOfRolloverFiles;

			// Setting filter configuration preferences
			configuration.LoggingCategoriesFilterCollection = handler.CategoryFilterCollection;
			configuration.LoggingAssembliesFilterCollection = handler.AssemblyFilterCollection;
			// The levels that are logged to a file of their own.
			configuration.LoggingFilesPerLevelCollection = handler.FilesPerLevelCollection;

			// Configuring email notification
			if (handler.IsEmailOnErrorEnabled)
			{
				// When error email is disabled, the email fields keep LoggingConfiguration's
				// defaults.
				configuration.EnableEmailOnErrorLevel = true;
				configuration.EmailOnErrorServerHost = handler.EmailOnErrorServerHost;
				configuration.EmailOnErrorFromAddress = handler.EmailOnErrorFromAddress;
				configuration.EmailOnErrorToAddress = handler.EmailOnErrorToAddress;
				configuration.EmailOnErrorSubject = handler.EmailOnErrorSubject;
			}

			if (handler.IsEmailOnFatalEnabled)
			{
				// Fatal email settings are applied independently of the error email settings.
				configuration.EnableEmailOnFatalLevel = true;
				configuration.EmailOnFatalServerHost = handler.EmailOnFatalServerHost;
				configuration.EmailOnFatalFromAddress = handler.EmailOnFatalFromAddress;
				configuration.EmailOnFatalToAddress = handler.EmailOnFatalToAddress;
				configuration.EmailOnFatalSubject = handler.EmailOnFatalSubject;
			}

			return configuration;
		}
	}
}
