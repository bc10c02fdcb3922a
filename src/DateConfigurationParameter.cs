using System;
using System.Diagnostics;
using System.Globalization;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object whose value is a calendar.
	/// </summary>
	/// <history>
	/// Revision #   Date         Description
	/// 10.0.5.50    11/20/2007   Initial version.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class DateConfigurationParameter : ConfigurationParameter
	{
		private Calendar _value;

		public Calendar Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// A change to the value invalidates the section's CRC so the change is seen; a
				// parameter with no section skips this.
				if (this.Section != null)
				{
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected DateConfigurationParameter()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parameterName"></param>
		/// <param name="parameterValue"></param>
		/// <param name="parentSection"></param>
		/// <history>
		/// Revision #  Date         Description
		/// 10.0.5.50   11/20/2007   Initial version.
		/// </history>
		public DateConfigurationParameter(string parameterName, Calendar parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// Root sections have no slash between path and name; others join with '/', so path
			// "/A" and name "B" give "/A/B".
			this._path = parentSection.IsRoot ? parentSection.Path + parentSection.Name : parentSection.Path + '/' + parentSection.Name;
			this._section = parentSection;
		}


		/// <summary>
		/// Casts the parameter value into a plain string representation.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision #  Date         Description
		/// 10.0.5.50   11/20/2007   Initial version.
		/// </history>
		public override string ToString()
		{
			// A null calendar renders as an empty string.
			if (this._value != null)
			{
				return this._value.ToString();
			}
			else
			{
				return "";
			}
		}
	}
}
