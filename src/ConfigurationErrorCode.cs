using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Error codes for for configuration module.
    /// </summary>
    [System.Serializable]
    public sealed class ConfigurationErrorCode : ErrorCode
    {
        /// <summary>
        /// Private so codes can only be the static instances below; each code string should stay
        /// unique and unchanged, since it identifies the error.
        /// </summary>
        private ConfigurationErrorCode(string code) : base(code) { }

        /// <summary>
        /// Error messages for configuration CFG-Error-002
        /// </summary>
        [DefaultErrorMessageAttribute("Error in reading the configuration information from app.config.")]
        public static readonly ConfigurationErrorCode ConfigurationBoostrapError = new ConfigurationErrorCode("Core.Configuration.001");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-008
        /// </summary>
        [DefaultErrorMessageAttribute("Invalid configuration parameter. Root section name: {0}")]
        public static readonly ConfigurationErrorCode InvalidConfigurationParameter = new ConfigurationErrorCode("Core.Configuration.002");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-010
        /// </summary>
        [DefaultErrorMessageAttribute("Invalid configuration parameter _type.")]
        public static readonly ConfigurationErrorCode InvalidConfigurationParameterType = new ConfigurationErrorCode("Core.Configuration.003");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-011
        /// </summary>
        [DefaultErrorMessageAttribute("Invalid configuration _section.")]
        public static readonly ConfigurationErrorCode InvalidConfigurationSection = new ConfigurationErrorCode("Core.Configuration.004");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-005
        /// </summary>
        [DefaultErrorMessageAttribute("Invalid configuration _content _type.")]
        public static readonly ConfigurationErrorCode InvalidConfigurationContentType = new ConfigurationErrorCode("Core.Configuration.005");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-006
        /// </summary>
        [DefaultErrorMessageAttribute("Missing configuration parameter: {0}")]
        public static readonly ConfigurationErrorCode MissingConfigurationParameter = new ConfigurationErrorCode("Core.Configuration.006");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-007
        /// </summary>
        [DefaultErrorMessageAttribute("Missing parameter attribute: {0}")]
        public static readonly ConfigurationErrorCode MissingParameterAttribute = new ConfigurationErrorCode("Core.Configuration.007");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-009
        /// </summary>
        [DefaultErrorMessageAttribute("Missing config _locator _key.")]
        public static readonly ConfigurationErrorCode MissingConfigurationLocatorKey = new ConfigurationErrorCode("Core.Configuration.008");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-007
        /// </summary>
        [DefaultErrorMessageAttribute("Missing username in UserConfigurationLocator.")]
        public static readonly ConfigurationErrorCode MissingConfigurationLocatorUsername = new ConfigurationErrorCode("Core.Configuration.009");
        
        /// <summary>
        /// Error messages for configuration CFG-Error-009
        /// </summary>
        [DefaultErrorMessageAttribute("Could not create Configuration Source: {0}")]
        public static readonly ConfigurationErrorCode ConfigurationSourceCreationError = new ConfigurationErrorCode("Core.Configuration.010");

        /// <summary>
        /// Error message for license file error when reading it.
        /// </summary>
        [DefaultErrorMessageAttribute("License file error.  Unable to read license file: {0}")]
        public static readonly ConfigurationErrorCode UnableToReadLicenseFile = new ConfigurationErrorCode("Core.Configuration.011");

        /// <summary>
        /// Error messages for configuration
        /// </summary>
        [DefaultErrorMessageAttribute("Missing hostName in HostConfigurationLocator.")]
        public static readonly ConfigurationErrorCode MissingConfigurationLocatorHostname = new ConfigurationErrorCode("Core.Configuration.012");

       /// <summary>
        /// Error messages for configuration 
        /// </summary>
        [DefaultErrorMessageAttribute("Missing fileName in HostConfigurationLocator.")]
        public static readonly ConfigurationErrorCode MissingConfigurationLocatorFilename = new ConfigurationErrorCode("Core.Configuration.013");

        /// <summary>
        /// Error message for deletion of configuration error.
        /// </summary>
        [DefaultErrorMessageAttribute("Could not delete configuration information. Value: {0}")]
        public static readonly ConfigurationErrorCode DeleteConfigurationError = new ConfigurationErrorCode("Core.Configuration.014");

        /// <summary>
        /// Error message to indicate expired product license.
        /// </summary>
        [DefaultErrorMessageAttribute("License is expired: {0}")]
        public static readonly ConfigurationErrorCode ExpiredLicense = new ConfigurationErrorCode("Core.Configuration.015");
    }
}
