using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object whose value is a datetime.
	/// </summary>
	/// <history>
	/// Revision #   Date         Description
	/// 10.0.5.50    11/20/2007   Initial version.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class DateTimeConfigurationParameter : ConfigurationParameter
	{
		private DateTime _value;
		
		public virtual DateTime Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// The section CRC is reset on each value change so the edit is detected.
				if (this.Section != null)
				{
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected DateTimeConfigurationParameter()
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
		public DateTimeConfigurationParameter(string parameterName, DateTime parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// Root sections join path and name directly; nested ones add '/'.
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
			// Formats with the current culture.
			return this._value.ToString();
		}
	}
}
