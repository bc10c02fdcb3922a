using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for raw file objects. The key generation algorithm is that of a normal
	/// ConfigurationLocator object, Type/Name, with the provision that Name be the hostname.
	/// File name is also appended to allow for additional configuration file of the
	/// same type.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	public class HostLogConfigurationLocator : ConfigurationLocator
	{
		public const string TypeKey = "Host";
		
		private string _hostName;
		public String HostName
		{
			get
			{
				return this._hostName;
			}
			set
			{
				// Setting HostName or FileName later does not rebuild the key.
				this._hostName = value;
			}
		}

		private string _fileName;
		public String FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				this._fileName = value;
			}
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected HostLogConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date        Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		internal HostLogConfigurationLocator(string locatorKey, string hostName,string fileName)
		{
			// Key is locatorKey/hostName/fileName, so "Log", "srv1", "a.cfg" gives
			// "Log/srv1/a.cfg"; the file name lets one host hold several files of the same type.
			this._key = locatorKey + '/' + hostName + '/' + fileName;
			this._appConfigKey = locatorKey;
			this.HostName = hostName;
			this.FileName = fileName;
		}
	}
}
