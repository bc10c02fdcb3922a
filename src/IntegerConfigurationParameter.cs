using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object whose value is an integer.
	/// </summary>
	/// <history>
	/// Revision #   Date         Description
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class IntegerConfigurationParameter : ConfigurationParameter
	{
		private int _value;
		public virtual int Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				// Writes reset the section CRC so it does not reflect a stale value.
				if (this.Section != null)
				{
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected IntegerConfigurationParameter()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public IntegerConfigurationParameter(string parameterName, int parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// No '/' is added when the parent is root.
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
			return _value.ToString();
		}
	}
}
