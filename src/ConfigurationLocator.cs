using System;
using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    internal class ConfigurationLocatorDictionary : Dictionary<String, ConfigurationLocator>
    { }

    /// <summary>
    /// Key identifies a configuration within its kind; AppConfigKey names the kind. Both default to
    /// empty strings, not null.
    /// </summary>
    [Serializable]
    public abstract class ConfigurationLocator
    {
        #region Public Properties

        /// <summary>
        /// Gets the key. The type of the key is string.
        /// </summary>
        public string Key { get { return _key; } }

        /// <summary>
        /// Gets the App Config Key of the locator.
        /// </summary>
        public string AppConfigKey { get { return _appConfigKey; } }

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
