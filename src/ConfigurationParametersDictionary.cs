/*
 * Maps parameter names to parameters. Its indexer returns null for a missing key instead of
 * throwing, so lookups can test the result for null.
 */
using System;
using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class ConfigurationParametersDictionary : Dictionary<string, ConfigurationParameter>
    {
        public ConfigurationParametersDictionary() : base ()
        {}

        public ConfigurationParametersDictionary(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context):base(info, context)
        {}

        /// <summary>
        /// This indexer hides the base indexer rather than overriding it, so a null on a missing
        /// key comes back only through this type. Through a Dictionary&lt;string,
        /// ConfigurationParameter&gt; reference, a missing key still throws. The setter adds or
        /// replaces.
        /// </summary>
        public new ConfigurationParameter this[string key]
        {
            get 
            {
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
