using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object whose value is a string coming as cdata borrowing semantic of xml format
	/// </summary>
	/// <history>
	/// Revision #   Date         Description
	/// 10.0.5.28    9/27/2007    Initial version.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class TextConfigurationParameter : ConfigurationParameter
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
					// Any new value resets the section's CRC.
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected TextConfigurationParameter()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision # Date         Description
		/// 10.0.5.28  09/27/2007   Initial version.
		/// </history>
		public TextConfigurationParameter(string parameterName, string parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// Path joins parent path and name, adding '/' only for a non-root parent.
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
			// A null text value renders as "".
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
