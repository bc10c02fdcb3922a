using System;
using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A Configuration Parameter Type definition.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public class ConfigurationParameterType : ConfigurationPersistentObject
    {
        #region Public Properties

        /// <summary>
        /// Returns a list of ConfigurationParameter objects for this type.
        /// </summary>
        public virtual System.Collections.IList ConfigurationParameters
        {
            // Changing this list or the name does not mark any section as changed.
            get { return _configurationParameters; }
            set { _configurationParameters = value; }
        }

        /// <summary>
        /// Returns the parameter type name.
        /// </summary>
        public virtual String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion

        #region Local Members

        private System.Collections.IList _configurationParameters;

        String _name;

        #endregion
    }
}
