using System;
using System.Collections.Generic;

using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    #region ConfigurationSection
    /// <summary>
    /// Defines the dynamic configuration section.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerNonUserCode]
    public class ConfigurationSection : ConfigurationPersistentObject
    {
        #region Constructors

        /// <summary>
        /// Default constructor is set to protected to limit creating new instances
        /// on the hibernate interface.
        /// </summary>
        protected ConfigurationSection()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="path"></param>
        /// <param name="parentSection"></param>
        public ConfigurationSection(string name, string path, ConfigurationSection parentSection)
        {
            _name = name;
            _path = path;
            // Records local time when the section is created.
            _modifiedDate = DateTime.Now;
            _parentSection = parentSection;

            // if parent is null then this section is a root
            if (parentSection == null)
            {
                // The root flag is only set to true here. IsRoot stays false when a parent is
                // given, and the Path setter can change it later.
                _isRoot = true;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the parent section for this section. If this is a root section the
        /// parent will be null.
        /// </summary>
        public virtual ConfigurationSection ParentSection
        {
            get { return _parentSection; }
            set
            {
                // Changing the parent marks the new parent's root, because the reset walks up from
                // this section after the assignment. The old tree is not marked.
                _parentSection = value;
                ResetCrcValue();
            }
        }

        /// <summary>
        /// Gets or Sets the section name.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                ResetCrcValue();
            }
        }

        /// <summary>
        /// Gets or Sets the path.
        /// </summary>
        public virtual string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                // Assigning the path "/" makes this section a root; any other path clears the root
                // flag even if the section has no parent.
                IsRoot = ("/".CompareTo(_path) == 0);
                ResetCrcValue();
            }
        }

        /// <summary>
        /// Gets or Sets the modified date.
        /// </summary>
        public virtual DateTime? ModifiedDate
        {
            get { return _modifiedDate; }
            set
            {
                _modifiedDate = value;
                ResetCrcValue();
            }
        }

        /// <summary>
        /// Calculates the date time to store for a local date time: one tick earlier,
        /// converted to universal time.
        /// </summary>
        /// <param name="localDateTime"></param>
        /// <returns></returns>
        private DateTime ToStoredDateTime(DateTime localDateTime)
        {
            // Example: 100 local ticks become 99 ticks, then are shifted by the local offset to
            // UTC.
            DateTime storedDateTime = new DateTime(localDateTime.Ticks - 1);
            storedDateTime = storedDateTime.ToUniversalTime();
            return storedDateTime;
        }

        /// <summary>
        /// Gets or Sets the configuration locator.
        /// </summary>
        public ConfigurationLocator Locator
        {
            get { return _locator; }
            // Unlike the other setters, setting the locator does not mark the tree as changed.
            set { _locator = value; }
        }

        /// <summary>
        /// Indicates if this section is the root.
        /// </summary>
        public bool IsRoot
        {
            get { return _isRoot; }
            set { _isRoot = value; }
        }

        /// <summary>
        /// Indicates if this section has parameters.
        /// </summary>
        public bool HasParameters { get { return _parameterMap.Count > 0; } }
        
        /// <summary>
        /// Indicates if this section has subsections.
        /// </summary>
        public bool HasSubsections { get { return _subsectionMap.Count > 0; } }

        #endregion

        #region ConfigutationData

        /// <summary>
        /// Sets the configuration data for this section. If null then the configuration
        /// data is created lazily. This is not a property but an etherial object that is used
        /// to persist the configuration inforation and pass this object in a Read/Write
        /// configuration transaction.
        /// </summary>
        public ConfigurationData ConfigurationData
        {
            get 
            {
                if (_configurationData != null)
                {
                    return _configurationData;
                }

                // When no data is stored, each get returns a new ConfigurationData that is not
                // kept, so changes made to it are lost unless it is assigned back.
                return new ConfigurationData(this);
            }
            set 
            { 
                _configurationData = value; 
                ResetCrcValue();
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Returns a collection of ConfigurationParamer objects for this section.
        /// </summary>
        /// <returns></returns>
        public ConfigurationParametersDictionary GetParameters()
        {
            return _parameterMap;
        }

        /// <summary>
        /// Gets a parameter given its name.
        /// </summary>
        /// <param name="parameterName">Parameter name.</param>
        /// <returns></returns>
        public ConfigurationParameter GetParameter(string parameterName)
        {
            // Returns null for an unknown name, because of the dictionary's overridden indexer.
            return _parameterMap[parameterName];
        }

        #region Parameter Value Getters

        /// <summary>
        /// Gets a StringConfigurationParameter object given its name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public StringConfigurationParameter GetStringParameter(string parameterName)
        {
            // The cast throws InvalidCastException when the parameter exists but is not a string
            // parameter; a missing name gives null.
            return (StringConfigurationParameter) _parameterMap[parameterName];
        }

        /// <summary>
        /// Gets a string parameter value given its name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string GetStringParameterValue(string parameterName)
        {
            StringConfigurationParameter parameter = GetStringParameter(parameterName);
            return ((parameter == null) ? null : parameter.Value);
        }

        /// <summary>
        /// Gets a string parameter value given its name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="isRequired"></param>
        /// <returns></returns>
        public string GetStringParameterValue(string parameterName, bool isRequired)
        {
            if (!isRequired)
            {
                return GetStringParameterValue(parameterName);
            }

            StringConfigurationParameter parameter = GetStringParameter(parameterName);
            // An empty or null value counts as missing when the value is required.
            if ((parameter == null) || (ValueUtility.IsEmptyOrNullString(parameter.Value)))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationParameter, parameterName);
            }

            return parameter.Value;
        }

        /// <summary>
        /// Returns string parameter attribute value given a parameter name and
        /// attribute name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string GetAttributeValue(string parameterName, string attributeName)
        {
            StringConfigurationParameter parameter = GetStringParameter(parameterName);
            if (parameter == null)
            {
                return null;
            }

            // Attributes are read only from string parameters; any other parameter type fails the
            // cast above.
            ParameterAttribute attr = parameter.GetAttribute(attributeName);
            if (attr == null)
            {
                return null;
            }

            return attr.Value;
        }

        /// <summary>
        /// Gets a string parameter attribute value given its parameter name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="attributeName"></param>
        /// <param name="isRequired"></param>
        /// <returns></returns>
        public string GetAttributeValue(string parameterName, string attributeName, bool isRequired)
        {
            if (!isRequired)
            {
                return GetAttributeValue(parameterName, attributeName);
            }

            StringConfigurationParameter parameter = GetStringParameter(parameterName);
            if (parameter == null)
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationParameter, parameterName);
            }

            ParameterAttribute attr = parameter.GetAttribute(attributeName);
            if ((attr == null) || (ValueUtility.IsEmptyOrNullString(attr.Value)))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingParameterAttribute, attributeName);
            }

            return attr.Value;
        }

        #endregion

        #endregion

        #region Subsections

        /// <summary>
        /// Returns a dictionary of subsections by name.
        /// </summary>
        /// <returns></returns>
        public ConfigurationSectionsDictionary GetSubsections()
        {
            return _subsectionMap;
        }

        /// <summary>
        /// Gets a subsection given its name.
        /// </summary>
        /// <param name="sectionName"></param>
        /// <returns></returns>
        public ConfigurationSection GetSubsection(string sectionName)
        {
            return _subsectionMap[sectionName];
        }

        /// <summary>
        /// Gets a subsection given its name. If isRequired == true, throws a
        /// ConfigurationException if the subsection name is not found.
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="isRequired"></param>
        /// <returns></returns>
        public ConfigurationSection GetSubsection(string sectionName, bool isRequired)
        {
            if (!isRequired)
            {
                return GetSubsection(sectionName);
            }

            // Only a missing subsection throws; an existing one with no content passes.
            ConfigurationSection section = GetSubsection(sectionName);
            if (section == null)
            {
                throw new ConfigurationException(ConfigurationErrorCode.InvalidConfigurationSection, sectionName);
            }

            return section;
        }

        #endregion

        #region Mutator Methods

        /// <summary>
        /// This method will override an existing subsection with a new section if the names match,
        /// or add a brand new subsection to the current section.
        /// </summary>
        /// <param name="subsection"></param>
        public void SetSubsection(ConfigurationSection subsection)
        {
            if (subsection == null)
            {
                throw new ConfigurationException(ErrorCode.NullObjectParameter, subsection);
            }

            // The parent is set before the map is changed, so a subsection taken from another tree
            // keeps no link to its old parent.
            subsection.ParentSection = this;

            if (_subsectionMap.ContainsKey(subsection.Name))
            {
                // A subsection with the same name is replaced, and the old one keeps this section
                // as its parent.
                _subsectionMap[subsection.Name] = subsection;
            }
            else
            {
                _subsectionMap.Add(subsection.Name, subsection);
            }
            // Marks the root of this tree, which the subsection now shares through ParentSection.
            ResetCrcValue(this);
        }

        /// <summary>
        /// This method will override an existing parameter with a new parameter if the names match,
        /// or add a brand new parameter to the current section.
        /// </summary>
        /// <param name="parameter"></param>
        public void SetParameter(ConfigurationParameter parameter)
        {
            if (parameter == null)
            {
                throw new ConfigurationException(ErrorCode.NullObjectParameter, parameter);
            }

            // because we will override the parameter, remove the existing parameter
            DeleteParameter(parameter.Name);

            // add the new parameter (calls ResetCrcValue)
            AddParameter(parameter);
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, int value)
        {
            // A parameter with this name but a different type gives null here, and SetParameter
            // then replaces it. The same applies to the other overloads.
            IntegerConfigurationParameter parameter = GetParameter(parameterName) as IntegerConfigurationParameter;
            if (parameter == null)
            {
                parameter = new IntegerConfigurationParameter(parameterName, value, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, string value)
        {
            StringConfigurationParameter parameter = GetParameter(parameterName) as StringConfigurationParameter;
            if (parameter == null)
            {
                parameter = new StringConfigurationParameter(parameterName, value, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, float value)
        {
            FloatConfigurationParameter parameter = GetParameter(parameterName) as FloatConfigurationParameter;
            if (parameter == null)
            {
                parameter = new FloatConfigurationParameter(parameterName, value, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, DateTime value)
        {
            DateTimeConfigurationParameter parameter = GetParameter(parameterName) as DateTimeConfigurationParameter;
            if (parameter == null)
            {
                parameter = new DateTimeConfigurationParameter(parameterName, value, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, System.Globalization.Calendar value)
        {
            DateConfigurationParameter parameter = GetParameter(parameterName) as DateConfigurationParameter;
            if (parameter == null)
            {
                parameter = new DateConfigurationParameter(parameterName, value, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Sets the parameter value. If the parameter does not exist, it creates it.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void SetParameterValue(string parameterName, System.Collections.Generic.IEnumerable<string> value)
        {
            // A null list leaves any existing parameter as it is instead of clearing it.
            if (value == null)
            {
                return;
            }

            // Copies the items so later changes to the caller's sequence do not reach the stored
            // value.
            System.Collections.ObjectModel.Collection<string> valueCollection =
                new System.Collections.ObjectModel.Collection<string>();
            foreach (string val in value)
            {
                valueCollection.Add(val);
            }

            ListConfigurationParameter parameter = GetParameter(parameterName) as ListConfigurationParameter;
            if (parameter == null)
            {
                parameter = new ListConfigurationParameter(parameterName, valueCollection, this);
                SetParameter(parameter);
            }
            else
            {
                parameter.Value = valueCollection;
            }
        }

        /// <summary>
        /// This method us used to effeciently set a parameter value and an attribute value
        /// on a parameter. If the parameter does not exist, it is created with an empty
        /// value. If the attribute does not exist, it is created and added to the parameter.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="attributeName"></param>
        /// <param name="value"></param>
        public void SetParameterAttributeValue(string parameterName, string attributeName, string value)
        {
            ConfigurationParameter parameter = GetParameter(parameterName);
            if (parameter == null)
            {
                // A missing parameter is created as a string parameter with an empty value.
                parameter = new StringConfigurationParameter(parameterName, "", this);
                AddParameter(parameter);
            }

            ParameterAttribute parameterAttribute = new ParameterAttribute(attributeName, value, parameter);
            parameter.SetAttribute(parameterAttribute);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a subsection, its parameters and attributes given a subsection name.
        /// </summary>
        /// <param name="subsectionName"></param>
        public void DeleteSubsection(string subsectionName)
        {
            try
            {
                // Removing an unknown name is not an error, and the tree is still marked as
                // changed.
                _subsectionMap.Remove(subsectionName);
                ResetCrcValue();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Deletes all subsections, their parameters and attributes from this section.
        /// </summary>
        public void DeleteAllSubsections()
        {
            _subsectionMap.Clear();
            ResetCrcValue();
        }

        /// <summary>
        /// Deletes a parameter and its attribute given its key.
        /// </summary>
        /// <param name="parameterName"></param>
        public void DeleteParameter(string parameterName)
        {
            try
            {
                // The tree is only marked as changed when something was actually removed.
                if (_parameterMap.ContainsKey(parameterName))
                {
                    _parameterMap.Remove(parameterName);
                    ResetCrcValue();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Deletes all parameters and their attributes.
        /// </summary>
        public void DeleteAllParameters()
        {
            _parameterMap.Clear();
            ResetCrcValue();
        }

        #endregion

        #region AddParameter

        /// <summary>
        /// Adds a parameter. If this parameter exists, an exception is thrown.
        /// If you want to override the parameter, use SetParameter method call.
        /// </summary>
        /// <param name="parameter"></param>
        protected void AddParameter(ConfigurationParameter parameter)
        {
            // The section is set first, so later changes to the parameter mark this tree.
            // Dictionary.Add throws ArgumentException on a duplicate name.
            parameter.Section = this;
            _parameterMap.Add(parameter.Name, parameter);
            ResetCrcValue();
        }

        #endregion

        #region CRC Functions

        /// <summary>
        /// Gets or Sets the crc value.
        /// </summary>
        public int CrcValue
        {
            get { return _crcValue; }
            set { _crcValue = value; }
        }

        /// <summary>
        /// Resets the crc value. This method should be called whenever any value in the section has changed.
        /// </summary>
        public void ResetCrcValue()
        {
            ResetCrcValue(this);
        }

        /// <summary>
        /// Sets the CRC value of the root section to 0. This idicates the configuration has changed and the changes need to
        /// be synchronized to disk.
        /// </summary>
        /// <param name="configurationSection"></param>
        public void ResetCrcValue(ConfigurationSection configurationSection)
        {
            // Only the root holds the change marker; a CRC of 0 means the tree must be saved. A
            // section whose chain never reaches a root marks nothing.
            ConfigurationSection rootSection = GetRootSection(configurationSection);
            if (rootSection != null)
            {
                rootSection.CrcValue = 0;
            }
        }

        #endregion

        #region Static Method

        /// <summary>
        /// Gets the root section given a child section. Purely recursive.
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public static ConfigurationSection GetRootSection(ConfigurationSection section)
        {
            if (section == null)
            {
                return null;
            }
            else if (section.IsRoot && (section.ParentSection == null))
            {
                return section;
            }
            else
            {
                return GetRootSection(section.ParentSection);
            }
        }

        /// <summary>
        /// Gets the subsection given a section name.
        /// </summary>
        /// <param name="parentSection"></param>
        /// <param name="sectionName"></param>
        /// <returns></returns>
        public static ConfigurationSection GetSubSection(ConfigurationSection parentSection, string sectionName)
        {
            // Both "/" and "/" + parent name (compared case-insensitively) refer to the parent
            // section itself.
            string parentPath = @"/" + parentSection.Name;
            if ("/".Equals(sectionName) ||
                (String.Compare(sectionName, parentPath, true) == 0))
            {
                return parentSection;
            }

            string[] subsectionNames;

            // there could be '//' in the name - this must be fixed to one '/'
            // also may end or start with '/'
            subsectionNames = sectionName.Split(ConfigurationConstants.SplitPathSeparator, StringSplitOptions.RemoveEmptyEntries);
            // A name with only a leading slash, such as "/a", is treated as a single level. When
            // the last slash is at index 0 and the name holds nothing after it, this throws
            // IndexOutOfRangeException.
            if ((sectionName.LastIndexOf("/") == 0) ||
                (subsectionNames.Length == 1))
            {
                return parentSection.GetSubsection(subsectionNames[0]);
            }

            string name = subsectionNames[0];
            ConfigurationSection section = parentSection.GetSubsection(name);
            if (section != null)
            {
                // Walks the middle parts; the last part is looked up after the loop. Example:
                // "a/b/c" finds a, then b, then returns c.
                for (int ix = 1; ix < subsectionNames.Length - 1; ix++)
                {
                    name = subsectionNames[ix];
                    section = section.GetSubsection(name);
                    if (section == null)
                    {
                        break;
                    }
                }
            }

            if (section == null)
            {
                return null;
            }

            name = subsectionNames[subsectionNames.Length - 1];
            return section.GetSubsection(name);
        }

        #endregion

        #region Local Members

        private string _name;
        private string _path;
        private DateTime? _modifiedDate;
        private bool _isRoot;

        private ConfigurationLocator _locator;

        // Detached Object Graph Members
        private ConfigurationData _configurationData;
        private ConfigurationSection _parentSection;

        // collections
        ConfigurationSectionsDictionary _subsectionMap = new ConfigurationSectionsDictionary();
        ConfigurationParametersDictionary _parameterMap = new ConfigurationParametersDictionary();

        /// <summary>
        /// The value 0 marks the tree as changed and not yet saved.
        /// </summary>
        private int _crcValue;
        #endregion
    }
    #endregion
}
