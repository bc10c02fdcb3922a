using System;
using TrackIt.Utility.Common;


namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for grid definitions. The key is formed out of the view key followed
	/// by the view definition, separated by a dot.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007   Initial version.
	/// </history>
	[Serializable]
	public class GridConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "Grid";
		public const string LocatorAppConfigKey = "GridDefinition";
		public const string FileExtension = ".Manifest.xml";
		
		/// <summary>
		/// View to which this configuration location refers.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		private string _viewKey;
		private string _viewDefinition;
		[System.Xml.Serialization.XmlIgnore]
		public String ViewKey
		{
			get
			{
				return this._viewKey;
			}
			private set
			{
				this._viewKey = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public String ViewDefinition
		{
			get
			{
				return this._viewDefinition;
			}
			private set
			{
				this._viewDefinition = value;
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected GridConfigurationLocator()
		{

		}
		

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007	Initial version.
		/// </history>
		public GridConfigurationLocator(string viewKey, string viewDefinition)
		{
			// Key is view key and view definition joined by a dot, so "Tickets" and "Default" give
			// "Tickets.Default". A dot inside either part makes the split ambiguous.
			this._key = viewKey + '.' + viewDefinition;
			// Always the fixed grid config key, unlike most locators, which take it from the
			// caller.
			this._appConfigKey = LocatorAppConfigKey;
			// The private setters keep these values in step with the key after construction.
			this.ViewKey = viewKey;
			this.ViewDefinition = viewDefinition;
		}
	}
}
