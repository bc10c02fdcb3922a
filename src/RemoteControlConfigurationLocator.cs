using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for the remote control configuration. The key is the type key alone.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.46    11/02/07      Initial version
	/// </history>
	[Serializable]
	public class RemoteControlConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "RemoteControl";
		public const string LocatorAppConfigKey = "RemoteControlConfig";

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected RemoteControlConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date          Description
		/// 10.0.5.46    11/02/07      Initial version
		/// </history>
		public RemoteControlConfigurationLocator(string locatorKey)
		{
			// The key is the fixed type key, so every instance shares one key whatever locatorKey
			// is passed; only the app config key varies.
			this._key = TypeKey;
			// The caller's locatorKey selects the app config entry, and LocatorAppConfigKey is not
			// applied here.
			this._appConfigKey = locatorKey;
		}
	}
}
