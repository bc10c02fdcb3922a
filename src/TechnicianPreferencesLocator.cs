using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for technician preference objects.
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	public class TechnicianPreferencesLocator : ConfigurationLocator
	{
		/// <summary>
		/// The root section shares its name with the spec key.
		/// </summary>
		public const string RootSectionName = TechnicianPreferencesLocator.SpecKey;
		public const string TypeKey = "User";
		public const string SpecKey = "TechnicianPreferences";

		private const string DefaultFileExtension = ".cfg";

		private string _userName;
		public string UserName
		{
			get
			{
				return this._userName;
			}
			set
			{
				this._userName = value;
			}
		}

		private string _fileExtension = DefaultFileExtension;
		public string FileExtension
		{
			get { return _fileExtension; }
			set { _fileExtension = value; }
		}

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected TechnicianPreferencesLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public TechnicianPreferencesLocator(string userName)
		{
			// The name is upper-cased before use, so "jdoe" and "JDOE" map to the same key,
			// "TechnicianPreferences/JDOE", and UserName returns the upper-cased form. A null name
			// throws here.
			userName = userName.ToUpper();
			this._key = SpecKey + '/' + userName;
			this._userName = userName;
			// Every technician shares one app config key; only the key carries the user.
			this._appConfigKey = SpecKey;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <history>
		/// Revision #   Date       Description
		/// 10.0.5.6   10/8/2007    Initial version.
		/// </history>
		public TechnicianPreferencesLocator(string userName, string fileExtension) : this(userName)
		{
			// Runs after the main constructor, so it overrides the default ".cfg".
			this.FileExtension = fileExtension;
		}
	}
}
