using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Locator for user preferences, either generic or specific to a user.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.60    05/12/08      Initial version.
	/// </history>
	[Serializable]
	public class UserPreferencesLocator : ConfigurationLocator
	{
		public const string TypeKey = "User";
		public const string LocatorAppConfigKey = "UserPreferences";

		private string _userId;
		public string UserId
		{
			get
			{
				return this._userId;
			}
			set
			{
				this._userId = value;
			}
		}

		/// <summary>
		/// Constructor for generic user locator.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.64    6/2/2008	Initial version.
		/// </history>
		protected UserPreferencesLocator()
		{
			// The parameterless form is the generic locator: key and app config key are both
			// "UserPreferences".
			this._key = LocatorAppConfigKey;
			this._appConfigKey = LocatorAppConfigKey;
		}

		/// <summary>
		/// Constructor for user specific locator.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.64    6/2/2008	Revision.
		/// </history>
		public UserPreferencesLocator(string userId)
		{
			this._userId = userId;
			// The user id is appended unchanged with no case folding, unlike technician
			// preferences; id "42" gives "UserPreferences.42".
			this._key = "UserPreferences." + userId;
			this._appConfigKey = LocatorAppConfigKey;
		}
	}
}
