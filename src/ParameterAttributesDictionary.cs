using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Runtime.Serialization;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Custom Dictionary object that allows us to return null when item is not found instead of throwing an exception.
	/// </summary>
	/// <history>
	/// Revision #   Date        Description
	/// 10.0.5.6   10/8/2007    Initial version.
	/// 10.0.5.49  11/07/07     Making dictionary serializable.
	/// </history>
	[Serializable]
	[DebuggerNonUserCode]
	public sealed class ParameterAttributesDictionary : System.Collections.Generic.Dictionary<string, ParameterAttribute>
	{
		public ParameterAttributesDictionary()
		{

		}

		public ParameterAttributesDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		/// <summary>
		/// Hides the base indexer so a missing key reads as null instead of throwing; the setter
		/// still adds or replaces.
		/// </summary>
		new public ParameterAttribute this[string key]
		{
			get
			{
				if (ContainsKey(key))
					return base[key];
				return null;
			}
			set
			{
				base[key] = value;
			}
		}
	}
}
