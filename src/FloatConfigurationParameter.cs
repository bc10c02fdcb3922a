using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object whose value is a double.
	/// </summary>
	/// <history>
	/// Revision #   Date         Description
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class FloatConfigurationParameter : ConfigurationParameter
	{
		private double _value;
		public virtual double Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// Any change to the value resets the owning section's CRC.
				if (this.Section != null)
				{
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected FloatConfigurationParameter()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public FloatConfigurationParameter(string parameterName, double parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// Root sections concatenate path and name; other sections insert a '/'.
			this._path = parentSection.IsRoot ? parentSection.Path + parentSection.Name : parentSection.Path + '/' + parentSection.Name;
			this._section = parentSection;
		}


		/// <summary>
		/// Casts the parameter value into a string representation.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public override string ToString()
		{
			// Uses the current culture, so the decimal separator depends on the machine.
			return this._value.ToString();
		}
	}
}
