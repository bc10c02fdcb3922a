using TrackIt.Framework.Component;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// this class provides a wrapper for getting/setting the deployment specifications 
    /// stored in the in memory configuration.
    /// </summary>
    public class ComponentDeploymentSpec : ConfigurationDataHandler
    {
        #region Private Static Fields
        /// <summary>
        /// Only attributes listed here are copied by SaveChangesCore; a new deployment property
        /// with its own flag must also be added here or its change is never saved.
        /// </summary>
        private static string[] _deploymentSpecAttributesNames =
            new string[]{
                ConfigurationConstants.ImplementationClassConfigParam,
                ConfigurationConstants.InstanceTypeConfigParam,
                ConfigurationConstants.InstanceCreationStrategyConfigParam,
                ConfigurationConstants.InterceptorClassConfigParam,
                ConfigurationConstants.ObserverClassConfigParam,
                ConfigurationConstants.HostConfigParam,
                ConfigurationConstants.PortConfigParam,
                ConfigurationConstants.RegistrationNameConfigParam,
                ConfigurationConstants.ChannelTypeConfigParam,
                ConfigurationConstants.WebServiceURIConfigParam
                };
        #endregion Private Static Fields

        #region Public Properties

        /// <summary>
        /// Get/set the implementation class type to use.
        /// </summary>
        public string ImplementationClass
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.ImplementationClassConfigParam);
            }
            set
            {
                // Null or empty values are ignored and leave no update flag, so a value cannot be
                // cleared through this setter.
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.ImplementationClassConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.ImplementationClassConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the instance type to use.
        /// </summary>
        public string InstanceType
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.InstanceTypeConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.InstanceTypeConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.InstanceTypeConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the way that the component is created
        /// </summary>
        public InstanceCreationStrategyType InstanceCreationStrategy
        {
            get
            {
                // Defaults to ReuseInstance; any stored text except the exact, case-sensitive name
                // of NewInstance, including a missing value, reads as ReuseInstance.
                InstanceCreationStrategyType creationStrategy = InstanceCreationStrategyType.ReuseInstance;
                string strategyName = ComponentRootSection.GetAttributeValue(
                    ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.InstanceCreationStrategyConfigParam);

                if (ValueUtility.IsNotEmptyOrNullString(strategyName) &&
                    strategyName.Equals(System.Enum.GetName(typeof(InstanceCreationStrategyType),
                    InstanceCreationStrategyType.NewInstance)))
                {
                    creationStrategy = InstanceCreationStrategyType.NewInstance;
                }
                return creationStrategy;
            }
            set
            {
                // Unlike the string setters, this always writes and flags, even when the value is
                // unchanged.
                string strategyName = System.Enum.GetName(typeof(InstanceCreationStrategyType),
                    value);
                ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.InstanceCreationStrategyConfigParam, strategyName);

                // Set the update flag.
                this.ConfigurationUpdateFlags[ConfigurationConstants.InstanceCreationStrategyConfigParam] = true;
            }
        }

        /// <summary>
        /// Get/set the class name for the interceptor that is deployed for the component instance to which this object
        /// refers.
        /// </summary>
        public string InterceptorClass
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.InterceptorClassConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.InterceptorClassConfigParam, value); 
                    
                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.InterceptorClassConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the class name for the observer that is deployed for the component instance to which this object
        /// refers.
        /// </summary>
        public string ObserverClass
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.ObserverClassConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.ObserverClassConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.ObserverClassConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the port number that the instance can listen to for remote clients
        /// </summary>
        public int RemotingPort
        {
            get
            {
                int port = 0;
                string portString = ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.PortConfigParam);

                int portNumber = 0;
                // A missing or non-numeric value logs an error and returns 0; a parsed value of
                // zero or below is logged but still returned as is.
                if (ValueUtility.IsNotEmptyOrNullString(portString) && int.TryParse(portString, out portNumber))
                {
                    port = portNumber;
                    if (port <= 0)
                    {
                        ConfigurationLog.Error("Invalid port number: " + portString);
                    }
                }
                else
                {
                    ConfigurationLog.Error("Invalid port number: " + portString);
                }
                return port;
            }
            set
            {
                // No range check on set; a zero or negative port is stored and only reported when
                // read back.
                ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.PortConfigParam, value.ToString());

                // Set the update flag.
                this.ConfigurationUpdateFlags[ConfigurationConstants.PortConfigParam] = true;
            }
        }

        /// <summary>
        /// Get/set the host name where the instance can listen to remote clients
        /// </summary>
        public string RemotingHost
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.HostConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.HostConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.HostConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the remote channel type (TCP or HTTP) that the instance can listen to remote clients
        /// </summary>
        public string RemotingChannel
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.ChannelTypeConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.ChannelTypeConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.ChannelTypeConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the URI of the instance used for registering with the remoting service
        /// </summary>
        public string RemotingName
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.RegistrationNameConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.RegistrationNameConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.RegistrationNameConfigParam] = true;
                }
            }
        }

        /// <summary>
        /// Get/set the URI to find the service on the web server
        /// </summary>
        public string WebServiceURI
        {
            get
            {
                return ComponentRootSection.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                    ConfigurationConstants.WebServiceURIConfigParam);
            }
            set
            {
                if (ValueUtility.IsNotEmptyOrNullString(value))
                {
                    ComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        ConfigurationConstants.WebServiceURIConfigParam, value);

                    // Set the update flag.
                    this.ConfigurationUpdateFlags[ConfigurationConstants.WebServiceURIConfigParam] = true;
                }
            }
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Create a configuration data handler for component deployment information 
        /// for the specified component namespace.
        /// </summary>
        /// <param name="componentNamespace">The namespace for the component type to initialize the configuration 
        /// data handler for.</param>
        public ComponentDeploymentSpec(string componentNamespace)
            : base(componentNamespace)
        {
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// A null latestComponentRootSection fails here on the first flagged attribute, so saving
        /// needs a non-empty namespace.
        /// </summary>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // Update the values that have been logged.
            foreach (string attributeName in _deploymentSpecAttributesNames)
            {
                // If this attribute has been updated, write the most
                // recent in-memory value to the file.
                if (this.ConfigurationUpdateFlags[attributeName])
                {
                    // Reads the current in-memory value; a flagged attribute is copied even when
                    // it now reads null.
                    string attributeValue = ComponentRootSection.GetAttributeValue(
                        ConfigurationConstants.DeploymentSpecParameterName, attributeName);

                    latestComponentRootSection.SetParameterAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                        attributeName, attributeValue);
                }
            }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Get a new configuration data handler with its component root section populated
        /// with the default host configuration values.
        /// </summary>
        /// <returns>Configuration data handler with the section populated with default configuration values.</returns>
        public override ConfigurationDataHandler GetDefaultValues()
        {
            // Built from the namespace alone, so the new handler first loads saved values in its
            // constructor and then replaces them with defaults; this handler is left unchanged.
            ComponentDeploymentSpec handler = new ComponentDeploymentSpec(ComponentNamespace);
            handler.RestoreDefaultValues();
            return handler;
        }

        #endregion Public Methods
    }
}
