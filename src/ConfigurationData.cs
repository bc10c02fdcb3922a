using System.Diagnostics;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Configuration data that contains content as a byte stream (for both application and database types).
    /// </summary>
    [System.Serializable]
    [DebuggerNonUserCode]
    public class ConfigurationData
    {
        #region Private Fields

        /// <summary>
        /// Configuration section associated with this configuration data
        /// Configuration section for which this data content is acquired.
        /// </summary>
        private ConfigurationSection _section;

        /// <summary>
        /// Content of this configuration data. Assigned as a raw byte array to support different serializable types.
        /// </summary>
        private byte[] _content;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Configuration section associated with this configuration data
        /// </summary>
        public ConfigurationSection Section
        {
            get
            {
                return _section;
            }
            set
            {
                _section = value;
            }
        }

        #endregion Public Properties

        #region Protected Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected ConfigurationData()
        {
        }

        #endregion Protected Constructors


        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentSection">Parent configuration section to which this configuration data belongs.</param>
        public ConfigurationData(ConfigurationSection parentSection)
        {
            // The parent section is stored so setting Content can reset its CRC value.
            _section = parentSection;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The associated content.
        /// </summary>
        public byte[] Content
        {
            get
            {
                // Never returns null: an unset or null content reads as an empty array, so Length
                // is 0 in both cases.
                if (_content != null)
                {
                    return _content;
                }
                return new byte[0];
            }
            set
            {
                // The array is stored by reference, so later edits to it by the caller do not
                // reset the section CRC.
                _content = value;
                if (Section != null)
                {
                    // Any content change invalidates the owning section's cached CRC; without a
                    // section nothing is reset.
                    Section.ResetCrcValue();
                }
            }
        }

        /// <summary>
        /// Get the content length
        /// </summary>
        public long Length
        {
            get
            {
                // Length goes through Content, so it is 0 rather than throwing when no content has
                // been set.
                return this.Content.Length;
            }
        }
        #endregion Public Properties
    }
}
