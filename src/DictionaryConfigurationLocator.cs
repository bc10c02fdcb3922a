using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for dictionary objects.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	public class DictionaryConfigurationLocator : ConfigurationLocator
	{
		/// <summary>
		/// TypeKey is not used in the key; the key is the dictionary name alone.
		/// </summary>
		public const string TypeKey = "SpellCheck";
		public const string UserLocatorAppConfigKey = "UserDictionary";
		public const string SystemLocatorAppConfigKey = "SystemDictionary";
		
		public const string FileExtension = ".dict";

		/// <summary>
		/// Dictionary to which this configuration location refers.
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		private string _name;
		[System.Xml.Serialization.XmlIgnore]
		public String Name
		{
			get
			{
				return this._name;
			}
			private set
			{
				this._name = value;
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected DictionaryConfigurationLocator()
		{

		}
		

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public DictionaryConfigurationLocator(string name, string configKey)
		{
			// The key is the bare name with no type prefix or extension, so two dictionaries with
			// the same name under different config keys share a key.
			this._key = name;
			// The caller picks between the user and system config keys defined above.
			this._appConfigKey = configKey;
			this.Name = name;
		}				

	}
}
