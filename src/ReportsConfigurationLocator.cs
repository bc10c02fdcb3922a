using System;
using TrackIt.Utility.Common;


namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for reports. The key generation algorithm is that of a normal
	/// ConfigurationLocator object, Type/Name, with the provision that Name be the report name.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6     10/08/2007    Initial version
	/// </history>
	[Serializable]
	public class ReportsConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "Reports";
		public const string LocatorAppConfigKey = "ReportsConfig";

		/// <summary>
		/// Report to which this configuration location refers.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		private string _reportName;
		public String ReportName
		{
			get
			{
				return this._reportName;
			}
			set
			{
				// Setting ReportName later does not rebuild the key, which keeps the name given to
				// the constructor.
				this._reportName = value;
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected ReportsConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public ReportsConfigurationLocator(string locatorKey, string reportName)
		{
			// Key is "Reports/" plus the report name, so a report named "Weekly" gives
			// "Reports/Weekly". A null name still yields "Reports/".
			this._key = TypeKey + '/' + reportName;
			this._reportName = reportName;
			// The app config key comes from the caller, not from LocatorAppConfigKey.
			this._appConfigKey = locatorKey;
		}
	}
}
