using System;
using System.Diagnostics;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Configuration data item of a DatabaseConfigurationData object.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    public class DatabaseConfigurationSection
    {
        #region Private Fields

        /// <summary>
        /// The database ID of this configuration section.
        /// </summary>
        private int _id;

        /// <summary>
        /// The name of this configuration section.
        /// </summary>
        private string _name;

        /// <summary>
        /// XML representation of this configuration section.
        /// </summary>
        private string _xmlData;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DatabaseConfigurationSection()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Database ID of this configuration section.
        /// </summary>
        public virtual int Id
        {
            // Plain field accessors with no checks; any int is accepted, including zero or
            // negative, and nothing is validated here.
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Name of the configuration section.
        /// </summary>
        public virtual string Name
        {
            get
            {
                // Returns null until a name has been assigned; callers must not assume a value
                // exists on a new instance.
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// XML representation of the section.
        /// </summary>
        public virtual string XmlData
        {
            get
            {
                return _xmlData;
            }
            set
            {
                // Stored as given; no parsing or well-formedness check happens on assignment, so
                // malformed XML is only found by whoever reads it.
                _xmlData = value;
            }
        }

        #endregion Public Properties
    }
}
