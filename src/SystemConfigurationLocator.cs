using System;
using TrackIt.Utility.Common;


namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for system configuration. The locator key is used both as key
	/// and as configuration key.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007   Initial version.
	/// </history>
	[Serializable]
	public class SystemConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "System";

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected SystemConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007	Initial version.
		/// </history>
		public SystemConfigurationLocator(string locatorKey)
		{
			// One string serves as both key and app config key, so it must be valid as both.
			this._key = locatorKey;
			this._appConfigKey = locatorKey;
		}
	}
}
