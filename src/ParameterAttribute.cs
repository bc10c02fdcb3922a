using System;
using System.Diagnostics;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// describes a complete attribute belonging to a parameter element in a ConfigurationManager XML configuration
	/// file.
	/// </summary>
	[Serializable]
	[DebuggerNonUserCode]
	public class ParameterAttribute : ConfigurationPersistentObject
	{
		private ConfigurationParameter _parameter;
		private string _name;
		private string _value;

		public virtual ConfigurationParameter Parameter
		{
			get
			{
				return _parameter;
			}
			set
			{
				_parameter = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public virtual string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				// Unlike parameter values, changing an attribute does not reset any section CRC.
				this._value = value;
			}
		}

		protected ParameterAttribute()
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <param name="parentParamenter"></param>
		public ParameterAttribute(string name, string value, ConfigurationParameter parentParamenter)
		{
			this._name = name;
			this._value = value;
			// Holds a back reference to the owning parameter.
			_parameter = parentParamenter;
		}

		/// <summary>
		/// Returns a POD representation of this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns the raw value, which may be null, unlike the parameter types that map null
			// to "".
			return this.Value;
		}
	}
}
