using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TrackIt.Core.Configuration
{
    internal class ConfigurationLocatorDictionary : Dictionary<String, ConfigurationLocator>
    { }

    /// <summary>
    /// Key identifies a configuration within its kind; AppConfigKey names the kind. Both default to
    /// empty strings, not null.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AddInConfigurationLocator))]
    [XmlInclude(typeof(DictionaryConfigurationLocator))]
    [XmlInclude(typeof(GridConfigurationLocator))]
    [XmlInclude(typeof(HostLogConfigurationLocator))]
    [XmlInclude(typeof(PreviewPaneConfigurationLocator))]
    [XmlInclude(typeof(RampConfigurationLocator))]
    [XmlInclude(typeof(RemoteControlConfigurationLocator))]
    [XmlInclude(typeof(ReportsConfigurationLocator))]
    [XmlInclude(typeof(ServerFileLocator))]
    [XmlInclude(typeof(SystemConfigurationLocator))]
    [XmlInclude(typeof(SystemHealthConfigurationLocator))]
    [XmlInclude(typeof(TechnicianPreferencesLocator))]
    [XmlInclude(typeof(UserPreferencesLocator))]
    public abstract class ConfigurationLocator
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the key. The type of the key is string.
        /// </summary>
        public string Key { get { return _key; } set { _key = value; } }

        /// <summary>
        /// Gets or sets the App Config Key of the locator.
        /// </summary>
        public string AppConfigKey { get { return _appConfigKey; } set { _appConfigKey = value; } }

        #endregion

        #region Local Members

        /// <summary>
        /// Object key.
        /// </summary>
        protected string _key = "";

        /// <summary>
        /// AppConfig key.
        /// </summary>
        protected string _appConfigKey = "";

        #endregion
    }
}
