using System;

using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for the SystemHealth configuration. Not much special just a couple
	/// of fixed Locator Spec strings.
	/// </summary>
	/// <history>
	/// Revision #   Date       Description
	/// 10.0.6.268   5/18/09    Initial version.
	/// </history>
	[Serializable]
	public class SystemHealthConfigurationLocator : ConfigurationLocator
	{
		#region Constants ...
		public const string TypeKey = "SystemHealth";
		public const string LocatorAppConfigKey = "SystemHealthConfiguration";
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.6.268	 5/18/09    Initial version.
		/// </history>
		public SystemHealthConfigurationLocator()
		{
			// Both keys are the fixed "SystemHealthConfiguration"; TypeKey is not used.
			this._key = LocatorAppConfigKey;
			this._appConfigKey = LocatorAppConfigKey;
		}
	}
}
