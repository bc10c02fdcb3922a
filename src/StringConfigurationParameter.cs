using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object that stores its value as an inner string of the element.
	/// </summary>
	/// <history>
	/// Revision #  Date         Description
	/// 10.0.5.6    10/8/2007    Initial version.
	/// 11.0.0.0    11/12/2013   Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267  4/2/2009     Removed spurious dependency on the System.Web.Services namespace.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class StringConfigurationParameter : ConfigurationParameter
	{
		private string _value;
		public virtual string Value
		{
			get
			{
				return _value;
			}
			set
			{
				this._value = value;
				if (this.Section != null)
				{
					// Each assignment resets the section CRC so the section is marked changed.
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected StringConfigurationParameter()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision # Date       Description
		/// 10.0.5.6  10/8/2007   Initial version.
		/// </history>
		public StringConfigurationParameter(string parameterName, string parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// A root parent joins path and name without '/'; nested parents add one.
			this._path = parentSection.IsRoot ? parentSection.Path + parentSection.Name : parentSection.Path + '/' + parentSection.Name;
			this._section = parentSection;
		}

		/// <summary>
		/// Casts the parameter value into a string representation.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision #  Date         Description
		/// 10.0.5.6    10/8/2007    Initial version.
		/// </history>
		public override string ToString()
		{
			// A null value is written as an empty string.
			if (this._value != null)
			{
				return _value.ToString();
			}
			else
			{
				return "";
			}
		}
	}
}
