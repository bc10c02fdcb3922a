using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;

using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Configuration parameter object that stores its value as multiple <value> subelements.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 10.0.5.14    12/18/2007    Initial version.
	/// 10.0.5.74    7/10/2008     List<string> -> Collection<string>
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public class ListConfigurationParameter : ConfigurationParameter
	{
		private Collection<string> _value;
		public Collection<string> Value
		{
			get
			{
				return _value;
			}
			set
			{
				// The CRC resets only when the collection is replaced; adding to or removing from
				// it in place does not trigger a reset.
				this._value = value;
				if (this.Section != null)
				{
					this.Section.ResetCrcValue();
				}
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected ListConfigurationParameter()
		{
			// Starts with an empty collection so ToString and callers see a list rather than null.
			Value = new Collection<string>();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parameterName"></param>
		/// <param name="parameterValue"></param>
		/// <param name="parentSection"></param>
		/// <history>
		/// Revision #  Date          Description
		/// 10.0.5.14   12/18/2007    Initial version.
		/// 10.0.5.74    7/10/2008    List<string> -> Collection<string>
		/// </history>
		public ListConfigurationParameter(string parameterName, Collection<string> parameterValue, ConfigurationSection parentSection)
		{
			this._name = parameterName;
			this._value = parameterValue;
			// Root parents join path and name without a separator.
			this._path = parentSection.IsRoot ? parentSection.Path + parentSection.Name : parentSection.Path + '/' + parentSection.Name;
			this._section = parentSection;
		}


		/// <summary>
		/// Casts the parameter value into a plain string representation and replaces each list
		/// item by a newline;
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision # Date          Description
		/// 10.0.5.14  12/18/2007    Initial version.
		/// </history>
		public override string ToString()
		{
			if (this._value != null)
			{
				StringBuilder builder = new StringBuilder();
				foreach (string item in this._value)
				{
					// Every item, the last one included, gets a trailing newline, so ["a","b"]
					// gives "a\nb\n" and an empty list gives "".
					builder.Append(item).Append(Environment.NewLine);
				}
				return builder.ToString();
			}
			else
			{
				return "";
			}
		}
	}
}
