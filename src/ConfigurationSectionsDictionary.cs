/*
 * Maps subsection names to sections. The indexer returns null for a missing key, so
 * ConfigurationSection.GetSubsection can check for null instead of catching an exception.
 */
using System;
using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class ConfigurationSectionsDictionary : Dictionary<string, ConfigurationSection>
    {
        public ConfigurationSectionsDictionary() : base ()
        {}

        public ConfigurationSectionsDictionary(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context):base(info, context)
        {}

        /// <summary>
        /// Declared with new, so through a base Dictionary reference a missing key still throws.
        /// The setter adds or overwrites the entry.
        /// </summary>
        public new ConfigurationSection this[string key]
        {
            get {
                if (ContainsKey(key))
                {
                    return base[key];
                }
                else
                {
                    return null;
                }
            }

            set { base[key] = value; }
        }
    }
}
