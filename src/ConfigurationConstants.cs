namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Common configuration constants used in the TrackIt application.
    /// </summary>
    public static class ConfigurationConstants
    {
        #region Public Constants

        /// <summary>
        /// Configuration root section path
        /// </summary>
        public const string RootSectionPath = "/";
        
        /// <summary>
        /// Path separator used in configuration section paths.
        /// </summary>
        public const string PathSeparator = "/";
        
        /// <summary>
        /// Dot separator used in configuration section paths.
        /// </summary>
        public const string DotSeparator = ".";
        
        /// <summary>
        /// File extension to use for configuration data files
        /// </summary>
        public const string XMLFileExtension = ".xml";
        
        /// <summary>
        /// Constant used for the default remoting file naming convention.
        /// </summary>
        /// <remarks>This is constrained by the default match used for the locator's remoting file name convention.</remarks>
        public const string DefaultRemoteFileNameSuffix = "SERVICE";
        
        /// <summary>
        /// Key name of the configuration parameter in app.config that stores the component instance type.
        /// </summary>
        public const string AppConfigInstanceTypeConfigParam = "ConfigurationInstanceType";
        
        /// <summary>
        /// Key name of the configuration parameter in app.config that stores the component instance 
        /// implementation class.
        /// </summary>
        public const string AppConfigImplementationClassConfigParam = "ConfigurationImplementationClass";
        
        /// <summary>
        /// Key name of the configuration parameter in app.config that stores the remoting port for the component 
        /// instance.
        /// </summary>
        public const string AppConfigPortConfigParam = "ConfigurationRemotingPort";
        
        /// <summary>
        /// Key name of the configuration parameter in app.config that stores the remoting host for the component instance.
        /// </summary>
        public const string AppConfigHostConfigParam = "ConfigurationRemotingHost";
        
        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the remoting registration name for 
        /// the component instance.
        /// </summary>
        public const string AppConfigRegistrationNameConfigParam = "ConfigurationRemotingName";
        
        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the remoting channel type for the 
        /// component instance.
        /// </summary>
        public const string AppConfigChannelTypeConfigParam = "ConfigurationRemotingChannel";
        
        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the interceptor class 
        /// for the component instance.
        /// </summary>
        public const string AppConfigInterceptorClassConfigParam = "ConfigurationInterceptorClass";

        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the WebService URI 
        /// for the component instance.
        /// </summary>
        public const string AppConfigWebServiceURIConfigParam = "ConfigurationWebServiceURI";

        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the common files folder 
        /// for.
        /// </summary>
        public const string AppConfigCommonFilesFolderConfigParam = "CommonFilesFolder";
        
        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the flag indicating whether 
        /// error information should be logged into Windows event log or not.
        /// </summary>
        public const string AppConfigEnableLoggingToEventLogConfigParam = "EnableLoggingToEventLog";
        
        /// <summary>
        /// Key name in the configuration parameter in app.config that stores the file name for error information.
        /// </summary>
        public const string AppConfigLogFileNameConfigParam = "ConfigurationLogFileName";

        /// <summary>
        /// Default configuration log file root name.
        /// </summary>
        public const string DefaultConfigurationLogFileRootName = "Track-It-Configuration";

        /// <summary>
        /// Key name indicating that this section holds the deployment specification for a TrackIt component.
        /// </summary>
        public const string DeploymentSpecParameterName = "deploymentSpec";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the component instance type.
        /// </summary>
        public const string InstanceTypeConfigParam = "instanceType";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the component instance implementation class.
        /// </summary>
        public const string ImplementationClassConfigParam = "implementationClass";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the component instance observer class.
        /// </summary>
        public const string ObserverClassConfigParam = "observerClass";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the component instance interceptor class.
        /// </summary>
        public const string InterceptorClassConfigParam = "interceptorClass";
        
        /// <summary>
        /// Key name of the configuration parameter that specifies how to 
        /// instantiate a component.
        /// </summary>
        public const string InstanceCreationStrategyConfigParam = "instanceCreationStrategy";
        
        /// <summary>
        /// Instance creation strategy class name suffix.
        /// </summary>
        public const string InstanceCreationClassNameSuffix = "InstanceCreationStrategy";
        
        /// <summary>
        /// Instance creation strategy class attribute name.
        /// </summary>
        public const string InstanceCreationClassAttributeName = "Class";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the port that a component instance can listen to for remote clients.
        /// </summary>
        public const string PortConfigParam = "remotingPort";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the host where a component instance can listen to remote clients.
        /// </summary>
        public const string HostConfigParam = "remotingHost";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the URI of the component instance used for registering with 
        /// the remoting service
        /// </summary>
        public const string RegistrationNameConfigParam = "remotingName";
        
        /// <summary>
        /// Key name of the configuration parameter that stores the remote channel type (TCP or HTTP) that the component instance uses.
        /// </summary>
        public const string ChannelTypeConfigParam = "remotingChannel";

        /// <summary>
        /// Key name of the configuration parameter that stores the URI to find the WEB service.
        /// </summary>
        public const string WebServiceURIConfigParam = "webServiceURI";

        /// <summary>
        /// Keys with no nearby use here; their values must stay as they are wherever they are read
        /// by name.
        /// </summary>
        public const string RemotingServiceClassKey = "RemotingServiceClass";
        public const string RemotingServiceNameKey = "RemotingServiceName";
        public const string RemotingServiceDisplayNameKey = "RemotingServiceDisplayName";

        /// <summary>
        /// A key name, not a flag value; code reading it decides what it means.
        /// </summary>
        public const string UseHostnameForComponentConfiguration = "UseHostnameForComponentConfiguration";

        /// <summary>
        /// Must match the ".Default" suffix ConfigurationDataHandler appends when loading defaults;
        /// change both together.
        /// </summary>
        public const string DefaultValuesConfigurationFileNameSuffix = ".Default";
        #endregion Public Constants

        #region Registry Entries

        /// <summary>
        /// Root key of the TrackIt! configuration registry
        /// </summary>
        public const string TrackItRootRegistryKey = @"SOFTWARE\DORVIMEX Software\Track-It!";

        /// <summary>
        /// Root key of the TrackIt! configuration registry
        /// </summary>
        public static readonly string TrackItRootHKLMRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\DORVIMEX Software\Track-It!";
        
        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies path of TrackIt monitor
        /// </summary>
        public static readonly string TrackItMonitorPathRegistryValueName = "TIMONITORPATH";
        
        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies the prerequisite version
        /// </summary>
        public static readonly string PrerequisiteVersionRegistryValueName = "PreReqVersion";
        
        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies the configuration wizard start up
        /// </summary>
        public static readonly string WizardStartupRegistryValueName = "StartConfigurationWizard";

        /// <summary>
        /// The root key for the user synch entries
        /// </summary>
        public static readonly string UserSyncRootRegistryKey = string.Concat(TrackItRootHKLMRegistryKey, " User Synch");

        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies last sign in
        /// </summary>
        public static readonly string LastSignInRegistryValueName = "LastSignIn";
        
        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies path of TrackIt
        /// </summary>
        public static readonly string TrackItPathRegistryValueName = "TIPATH";

        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies product install folder
        /// </summary>
        public static readonly string InstallationFolderRegistryValueName = "InstallFolder";

        /// <summary>
        /// A value under the RootSectionHkeyLocalMachine specifies product major version
        /// </summary>
        public static readonly string VersionRegistryValueName = "Version";

        #endregion Registry Entries

        #region Public Static Fields

        /// <summary>
        /// String array used for spliting a section path.
        /// </summary>
        public static char[] SplitPathSeparator = new char[] { PathSeparator[0] };     
        #endregion Public Static Fields

    }
}
