using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Collection of update flags for configuration parameters.
    /// </summary>
    public class ConfigurationDataUpdateFlagCollection : Dictionary<string, bool>
    {
        /// <summary>
        /// Constructor for the collection object.
        /// </summary>
        public ConfigurationDataUpdateFlagCollection()
            : base()
        {
        }

        #region IDictionary Members

        /// <summary>
        /// Add a configuration parameter flag to the collection or modify
        /// and existing flag.
        /// </summary>
        /// <param name="name">The name of the flag to be added or changed.</param>
        /// <param name="value">A bool flag to indicate whether the flag has been updated or not.</param>
        new public bool this[string name]
        {
            get
            {
                // A missing name reads as false rather than throwing KeyNotFoundException as the
                // base indexer would.
                return (this.ContainsKey(name) && base[name]);
            }
            set
            {
                // Adds or overwrites, so setting a name twice never throws for a duplicate key.
                // This hides the base indexer only when called through this type.
                if (this.ContainsKey(name))
                {
                    base[name] = value;
                }
                else
                {
                    this.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Flush all of the update flags that for the specified list of 
        /// configuration parameters.
        /// </summary>
        public void Reset()
        {
            // Removes all entries rather than setting them to false, so Count returns to 0 and
            // IsDirty becomes false.
            this.Clear();
        }
        #endregion
    }
}
