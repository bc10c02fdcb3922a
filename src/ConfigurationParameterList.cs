/*
 * Persistent object that pairs a string value with a list configuration parameter. Both properties
 * are plain virtual get/set pairs with no checks.
 */
using System;

namespace TrackIt.Core.Configuration
{
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public class ConfigurationParameterList : ConfigurationPersistentObject
    {
        public virtual String StringValue
        {
            get { return _stringValue; }
            set { _stringValue = value; }
        }

        public virtual ListConfigurationParameter ListConfigurationParameter
        {
            get { return listConfigurationParameter; }
            set { listConfigurationParameter = value; }
        }

        private String _stringValue;
        /// <summary>
        /// The setter stores whatever instance it is given, null included.
        /// </summary>
        private ListConfigurationParameter listConfigurationParameter;
    }
}
