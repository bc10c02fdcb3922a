using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for preview pane templates. The key generation algorithm is that of a normal
	/// ConfigurationLocator object, Type/Name, with the provision that Name be the template name.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	public class PreviewPaneConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "PreviewPane";
		public const string LocatorAppConfigKey = "PreviewPaneConfig";

		/// <summary>
		/// Template to which this configuration location refers.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		private string _templateName;
		public String TemplateName
		{
			get
			{
				return this._templateName;
			}
			set
			{
				// The key follows the template, as the constructor builds it.
				this._key = TypeKey + '/' + value;
				this._templateName = value;
			}
		}


		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected PreviewPaneConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public PreviewPaneConfigurationLocator(string locatorKey, string templateName)
		{
			// Key is "PreviewPane/" plus the template name, so template "Ticket" gives
			// "PreviewPane/Ticket".
			this._key = TypeKey + '/' + templateName;
			this._templateName = templateName;
			// The app config key comes from the caller rather than LocatorAppConfigKey.
			this._appConfigKey = locatorKey;
		}
	}
}
