using System;
using System.Diagnostics;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Write the requested configuration information in memory to the local configuration file.
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class ConfigurationDataHandler
    {
        #region Public Fields

        /// <summary>
        /// Attribute name looked up by IsEnabled; renaming it changes which attribute every handler
        /// reads to decide on or off.
        /// </summary>
        public const string EnableAttributeName = "enable";

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// The namespace for the component type to which this configuration data belongs. 
        /// </summary>
        private string _componentNamespace;

        /// <summary>
        /// The root section of the configuration data.
        /// </summary>
        private ConfigurationSection _componentRootSection;

        /// <summary>
        /// Update flags for configuration parameters
        /// </summary>
        private ConfigurationDataUpdateFlagCollection _configurationUpdateFlags;

        /// <summary>
        /// Indicates whether to access service level configuration information.
        /// </summary>
        private bool _accessServiceConfiguration;

        #endregion Private Fields

        #region Protected Constructors

        /// <summary>
        /// Create a configuration data handler for the specified component namespace.
        /// </summary>
        /// <param name="componentNamespace">
        /// The namespace for the component type for which the configuration data is requested.
        /// </param>
        protected ConfigurationDataHandler(string componentNamespace)
            : this(componentNamespace, false)
        {
        }

        /// <summary>
        /// Create a configuration data handler for the specified component namespace.
        /// </summary>
        /// <param name="componentNamespace">
        /// The namespace for the component type for which the configuration data is requested.
        /// </param>
        /// <param name="accessServiceConfiguration">Indicates whether to access service level configuration information.</param>
        protected ConfigurationDataHandler(string componentNamespace, bool accessServiceConfiguration)
        {
            // Namespace and service flag must be set before InitializeWithSavedValues runs,
            // because that call reads both to locate the stored section.
            this.ComponentNamespace = componentNamespace;
            this.AccessServiceConfiguration = accessServiceConfiguration;
            // A virtual call from the base constructor runs a subclass override before the
            // subclass constructor body; an override must not depend on subclass fields set there.
            InitializeWithSavedValues();
        }

        #endregion Protected Constructors

        #region Public Abstract Methods

        /// <summary>
        /// Get a new configuration data handler with its component root section populated
        /// with the default host configuration values.
        /// </summary>
        /// <returns>Configuration data handler with the section populated with default configuration values.</returns>
        public abstract ConfigurationDataHandler GetDefaultValues();

        #endregion Public Abstract Methods

        #region Public Properties

        /// <summary>
        /// Get the namespace for the component type for which the configuration information needs to retrieved.
        /// </summary>
        public string ComponentNamespace
        {
            get
            {
                return _componentNamespace;
            }
            set
            {
                _componentNamespace = value;
            }
        }

        /// <summary>
        /// Root section of the configuration data handled by this handler.
        /// </summary>
        protected ConfigurationSection ComponentRootSection
        {
            get
            {
                return _componentRootSection;
            }
            set
            {
                _componentRootSection = value;
            }
        }

        /// <summary>
        /// Configuration parameters update flags
        /// </summary>
        protected ConfigurationDataUpdateFlagCollection ConfigurationUpdateFlags
        {
            get
            {
                // Created on first use, so IsDirty and Reset never see a null collection through
                // this property.
                if (_configurationUpdateFlags == null)
                {
                    _configurationUpdateFlags = new ConfigurationDataUpdateFlagCollection();
                }
                return _configurationUpdateFlags;
            }
        }

        /// <summary>
        /// Indicates whether to access service level configuration information.
        /// </summary>
        protected bool AccessServiceConfiguration
        {
            get
            {
                return _accessServiceConfiguration;
            }
            set
            {
                _accessServiceConfiguration = value;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Initialize the configuration data handler with the saved configuration information.
        /// </summary>
        protected virtual void InitializeWithSavedValues()
        {
            // With a null or empty namespace nothing is loaded and ComponentRootSection stays
            // null, so later property access on a subclass would fail.
            if (ValueUtility.IsNotEmptyOrNullString(this.ComponentNamespace))
            {
                this.ComponentRootSection = RampComponentConfiguration.GetComponentConfiguration(ComponentNamespace,
                    AccessServiceConfiguration);

                // A missing stored section is treated as fatal rather than leaving the handler
                // with no root section.
                if (this.ComponentRootSection == null)
                {
                    throw new ConfigurationException(ErrorCode.ComponentInitializationError,
                        "Configuration information not found for: {0}", this.ComponentNamespace);
                }
            }
        }

        /// <summary>
        /// Initialize the configuration data handler with the default values that are stored as a separate configuration file.
        /// </summary>
        protected virtual void InitializeWithDefaultValues()
        {
            if (ValueUtility.IsNotEmptyOrNullString(this.ComponentNamespace))
            {
                // Defaults live under the component namespace plus ".Default", matching
                // DefaultValuesConfigurationFileNameSuffix; for "Foo" this reads "Foo.Default".
                string defaultValuesNamespace = this.ComponentNamespace + ".Default";
                this.ComponentRootSection = RampComponentConfiguration.GetComponentConfiguration(defaultValuesNamespace,
                    AccessServiceConfiguration);

                if (this.ComponentRootSection == null)
                {
                    throw new ConfigurationException(ErrorCode.ComponentInitializationError,
                        "Could not find default configuration: {0}", defaultValuesNamespace);
                }
            }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Restore the configuration data to default values.
        /// </summary>
        /// <remarks>
        /// This method needs to be called to initialize the configuration information goven by this object with 
        /// default values that are suitable for the component. 
        /// </remarks>
        public void RestoreDefaultValues()
        {
            // Replaces the in-memory root section with defaults but does not save them; flags are
            // cleared, so SaveChanges right after this writes nothing unless a property is set
            // again.
            InitializeWithDefaultValues();

            // Reset the update flags
            ConfigurationUpdateFlags.Reset();
        }

        /// <summary>
        /// Cancel  changes and intializes the class with the values stored in the computer.
        /// </summary>
        /// <remarks>
        /// This method needs to be called to initialize the configuration information given by this object with 
        /// saved values.  
        /// </remarks>
        public void CancelChanges()
        {
            // Reloads from the stored configuration, discarding in-memory edits; throws if the
            // stored section has gone missing.
            InitializeWithSavedValues();   

            // Reset the update flags. We can uset the flags because the object is updated with the 
            // most recent values in the configuration file.
            ConfigurationUpdateFlags.Reset();
        }

        /// <summary>
        /// Save changes given by this new  handler object to the configuration file.
        /// </summary>
        /// <remarks>
        /// This method not only saves any changes to the existing 
        /// configuration parameters, but also create new configuration parameters that may have been created since 
        /// the last time the configuration information was saved.
        /// </remarks>
        public void SaveChanges()
        {
            // Nothing is read or written when no flag is set, so calling this on an unchanged
            // handler is a no-op.
            if (this.IsDirty)
            {
                ConfigurationSection latestSection = null;
                if (ValueUtility.IsNotEmptyOrNullString(this.ComponentNamespace))
                {
                    // The latest stored section is fetched again so only flagged values are copied
                    // onto it, keeping values saved by others since this handler was loaded.
                    latestSection = RampComponentConfiguration.GetComponentConfiguration(ComponentNamespace, AccessServiceConfiguration);
                }
                // With an empty namespace latestSection stays null and is still passed to
                // SaveChangesCore, which must cope with that.
                SaveChangesCore(latestSection);

                if (ValueUtility.IsNotEmptyOrNullString(this.ComponentNamespace))
                {
                    RampComponentConfiguration.SaveComponentConfiguration(ComponentNamespace, latestSection,
                        AccessServiceConfiguration);
                }

                // Reset the update flags
                ConfigurationUpdateFlags.Reset();
            }
        }

        /// <summary>
        /// Must copy only the values marked in ConfigurationUpdateFlags from ComponentRootSection
        /// onto the supplied section; it is called before the section is saved and before the flags
        /// are cleared.
        /// </summary>
        protected abstract void SaveChangesCore(ConfigurationSection latestComponentRootSection);

        /// <summary>
        /// Indicates whether this handler has any new changes that can be saved using the
        /// SaveChanges method.
        /// </summary>
        public virtual bool IsDirty
        {
            get
            {
                // Dirty means at least one flag entry exists; an entry set to false still counts.
                return (this.ConfigurationUpdateFlags != null && this.ConfigurationUpdateFlags.Count > 0);
            }
            set
            {
                if (!value)
                {
                    // Setting false drops all flags, so pending edits are no longer saved by
                    // SaveChanges.
                    this.ConfigurationUpdateFlags.Reset();
                }
                else if (this.ConfigurationUpdateFlags == null || this.ConfigurationUpdateFlags.Count == 0)
                {
                    // Create a place holder update flag.
                    this.ConfigurationUpdateFlags["DirtyBit"] = true;
                }
            }
        }
    
        #endregion Public Methods

        #region Public Static Methods

        /// <summary>
        /// Return the child section of the specified root section that matches the specified name.
        /// If none is found, a new child section is created and appended.
        /// </summary>
        /// <param name="parentSection">The root of the child section.</param>
        /// <param name="name">The name of the childs section.</param>
        /// <returns>Child section of the specified root section matching the specified name.</returns>
        protected static ConfigurationSection GetOrCreateSubsection(ConfigurationSection parentSection, string name)
        {
            // Fails early on a null parent instead of throwing inside GetSubsection.
            ValueUtility.AssertNotNullObject("parentSection", parentSection);
            ConfigurationSection childSection = parentSection.GetSubsection(name);
            if (childSection == null)
            {
                // The new child is attached to the parent, so later lookups by the same name
                // return it rather than creating a duplicate.
                childSection = new ConfigurationSection(name, ConfigurationConstants.PathSeparator, parentSection);
                // Add newly created configData section to the parent section
                parentSection.SetSubsection(childSection);
            }
            return childSection;
        }

        #endregion Public Static Methods

        #region Protected Methods

        /// <summary>
        /// Fetches the value of the configuration parameter in the component root section of the confiugration data
        /// held by this object. According to 3.11 TrackIt! Error logging component specification
        /// </summary>
        /// <param name="configurationParameterName">Configuration parameter name</param>
        /// <returns>Returns whether the parameter is enabled or disabled. If the flag does not exist and or is 
        /// not "true" the value returned will always be false.</returns>
        protected bool IsEnabled(string configurationParameterName)
        {
            return this.IsEnabled(ComponentRootSection, configurationParameterName);
        }

        /// <summary>
        /// Fetches the value of the configuration parameter in the passed section.  
        /// According to 3.11 TrackIt! Error logging component specification.
        /// </summary>
        /// <param name="section">The child section of the root section</param>
        /// <param name="configurationParameterName">Configuration parameter name</param>
        /// <returns>Returns whether the parameter is enabled or disabled. If the flag does not exist and or is 
        /// not "true" the value returned will always be false.</returns>
        protected bool IsEnabled(ConfigurationSection section, string configurationParameterName)
        {
            // Null when the parameter or attribute is absent, which yields false; "TRUE" with
            // padding spaces yields true, anything else false.
            string enableConfig = section.GetAttributeValue(configurationParameterName, EnableAttributeName);
            if (enableConfig != null
                && "true".Equals(enableConfig.Trim().ToLower()))
            {
                return true;
            }
            return false;
        }
        #endregion Protected Methods
    }
}
