using System;
using System.Collections.Generic;

using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    #region ConfigurationParameter

    /// <summary>
    /// Define the Configuration Parameter framework.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public abstract class ConfigurationParameter : ConfigurationPersistentObject
    {
        #region Constructors/Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ConfigurationParameter()
        {
        }

        /// <summary>
        /// Constructor taking a name and a path.
        /// </summary>
        /// <param name="name">Configuration parameter name.</param>
        /// <param name="path">Configuration parameter path.</param>
        protected ConfigurationParameter(string name, string path)
        {
            // No section is attached here, so setting the name and path does not mark any tree as
            // changed.
            _name = name;
            _path = path;
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Get or set the Section.
        /// </summary>
        public virtual ConfigurationSection Section
        {
            get { return _section; }
            set { _section = value; }
        }

        /// <summary>
        /// Get or set the Type.
        /// </summary>
        public virtual ConfigurationParameterType Type
        {
            get { return _type; }
            set   
            {
                // Any change to a parameter's key or type marks the owning tree as needing to be
                // saved again; a detached parameter marks nothing.
                _type = value;
                if (Section != null) { Section.ResetCrcValue(); }
            }
        }

        /// <summary>
        /// Get or set the Name.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set 
            {
                _name = value;
                // if the parameter is attached to a section, reset the section crc
                if (Section != null) { Section.ResetCrcValue(); }
            }
        }

        /// <summary>
        /// Get or set the Path.
        /// </summary>
        public virtual string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                if (Section != null) { Section.ResetCrcValue(); }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overridden by the strong-typed class.
        /// </summary>
        /// <returns></returns>
        public abstract string ToString();

        /// <summary>
        /// Sets the attribute.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        /// <exception cref="ConfigurationException"><c>ErrorCode.NullObjectParameter</c> 
        /// if <c>attribute</c> is null.
        /// </exception>
        public void SetAttribute(ParameterAttribute attribute)
        {
            // The exception is built with the null attribute itself, so the error carries no name.
            if (attribute == null)
            {
                throw new ConfigurationException(ErrorCode.NullObjectParameter, attribute );
            }

            // GetAttribute returns null for an unknown name instead of throwing, because the
            // attribute dictionary's indexer is expected to return null on a miss.
            ParameterAttribute attr = GetAttribute(attribute.Name);
            if (attr == null)
            {
                _attributeMap.Add(attribute.Name, attribute);
            }
            else
            {
                // An existing attribute keeps its own object; only its value is copied over, so
                // references held elsewhere see the new value.
                attr.Value = attribute.Value;
            }

            // if the parameter is attached to a section, reset the section crc
            if (Section != null) { Section.ResetCrcValue(); }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it do not mark the section as
        /// changed.
        /// </summary>
        public ParameterAttributesDictionary GetAttributes()
        {
            return _attributeMap;
        }

        /// <summary>
        /// Gets the attribute Object given an attribute name.
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns></returns>
        public ParameterAttribute GetAttribute(string attributeName)
        {
            // The result depends on the indexer of ParameterAttributesDictionary, and callers in
            // ConfigurationSection test it for null.
            return _attributeMap[attributeName];
        }

        /// <summary>
        /// Returns the attribute value given an attribute name.
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns></returns>
        public string GetAttributeValue(string attributeName)
        {
            if (_attributeMap.ContainsKey(attributeName))
            {
                return _attributeMap[attributeName].Value;
            }
            else
            {
                return null;
            }
        }

        public bool TryGetAttributeValue(string attributeName, out string attributeValue)
        {
            if (_attributeMap.ContainsKey(attributeName))
            {
                attributeValue = _attributeMap[attributeName].Value;
                return true;
            }
            else
            {
                // On a miss the out value is an empty string, not null, unlike GetAttributeValue.
                attributeValue = String.Empty;
                return false;
            }
        }

        /// <summary>
        /// Deletes an attribute from this parameter.
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        public void DeleteAttribute(string attributeName)
        {
            try
            {
                // Dictionary.Remove returns false for an unknown name, so the section is still
                // marked as changed even when nothing was removed. A null name throws, and that
                // error is swallowed here.
                _attributeMap.Remove(attributeName);
                // if the parameter is attached to a section, reset the section crc
                if (Section != null) { Section.ResetCrcValue(); }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes all attributes from this parameter.
        /// </summary>
        public void DeleteAllAttributes()
        {
            _attributeMap.Clear();
            // if the parameter is attached to a section, reset the section crc
            if (Section != null) { Section.ResetCrcValue(); }
        }

        #endregion

        #region Public/Protected/Private Properties

        /// <summary>
        /// Returns bool indicating if this parameter has any attributes.
        /// </summary>
        public bool HasAttributes { get { return _attributeMap.Count > 0; } }
     
        #endregion

        #region Local Members

        // Object Graph Members
        protected ConfigurationSection _section;
        protected ConfigurationParameterType _type;

        // object key parts
        protected string _name;
        protected string _path;

        /// <summary>
        /// Attribute names are unique within a parameter because this map is keyed by name.
        /// </summary>
        ParameterAttributesDictionary _attributeMap = new ParameterAttributesDictionary();      

        #endregion
    }
    #endregion
}
