/*
 * Abstract base that gives each configuration object an integer Id; the XmlInclude attributes let
 * XmlSerializer handle the listed subtypes wherever this base type is declared.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TrackIt.Core.Configuration
{
    [XmlInclude(typeof(ConfigurationSection))]
    [XmlInclude(typeof(ConfigurationParameter))]
    [XmlInclude(typeof(ConfigurationParameterList))]
    [XmlInclude(typeof(ConfigurationParameterType))]
    [DebuggerNonUserCode]
    [Serializable]
    public abstract class ConfigurationPersistentObject
    {
        private Int32 _id;

        public virtual Int32 Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
    }
}
