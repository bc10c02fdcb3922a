/*
 * Locator for add-in configuration. The public constructor keys it by the add-in namespace and
 * sets its app config key to the fixed value below.
 */
using System;

namespace TrackIt.Core.Configuration
{
    [Serializable]
    public class AddInConfigurationLocator : ConfigurationLocator
    {
        protected AddInConfigurationLocator() : base()
        {
        }

        public AddInConfigurationLocator(string addInNamespace)
        {
            _key = addInNamespace;
            _appConfigKey = LocatorAppConfigKey;
        }

        #region Local Members

        private const string LocatorAppConfigKey = "AddInConfig";
        public const string TypeKey = "AddIn";

        #endregion
    }
}
