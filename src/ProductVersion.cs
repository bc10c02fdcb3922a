using System;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// ProductVersion class models a DBDeploymentLog entry in Component table.
	/// </summary>
	/// <history>
	/// Revision #  Date        Description
	/// 10.0.5.46   11/02/07    Initial version
	/// </history>
	[Serializable]
	public sealed class ProductVersion
	{
		#region Constants ...

		/// <summary>
		/// The SQL statement used to retrieve product version informations.
		/// </summary>
		public const string VersionBuildNumberSQL =
		"select ReleaseMajorNumber, ReleaseMinorNumber, ReleaseRevisionNumber, ReleaseBuildNumber from vDBDeploymentLogLastEntry";

		/// <summary>
		/// The string used to output product version informations to strings.
		/// </summary>
		private const string VersionBuildNumberFormatString = "{0}.{1}.{2}.{3}";
		#endregion


		#region Fields ...
		// The product version invalid instance field.
		private static ProductVersion InvalidProductVersion = new ProductVersion();

		// Setting a minimum version requirement for product version.
		/// <summary>
		/// The minimum valid Major Number.
		/// </summary>
		private const int MinimumMajorNumber = 8;

		/// <summary>
		/// Unset fields stay 0, so the parameterless instance has major 0 and is never valid.
		/// </summary>
		private int _majorNumber;
		private int _minorNumber;
		private int _revisionNumber;
		private int _buildNumber;
		private static ProductVersion _instance;
		#endregion

		#region Properties ...
		/// <summary>
		/// Gets the current MajorNumber.
		/// </summary>
		public int MajorNumber
		{
			get
			{
				return this._majorNumber;
			}

			private set
			{
				this._majorNumber = value;
			}
		}

		/// <summary>
		/// Gets the current MinorNumber.
		/// </summary>
		public int MinorNumber
		{
			get
			{
				return this._minorNumber;
			}

			private set
			{
				this._minorNumber = value;
			}
		}

		/// <summary>
		/// Gets the current RevisionNumber.
		/// </summary>
		public int RevisionNumber
		{
			get
			{
				return this._revisionNumber;
			}

			private set
			{
				this._revisionNumber = value;
			}
		}

		/// <summary>
		/// Gets the current BuildNumber.
		/// </summary>
		public int BuildNumber
		{
			get
			{
				return this._buildNumber;
			}

			private set
			{
				this._buildNumber = value;
			}
		}

		/// <summary>
		/// Gets whether this object has been initialized with valid parameters.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (this.MajorNumber < ProductVersion.MinimumMajorNumber ||
					this.MinorNumber < 0 ||
					this.RevisionNumber < 0 ||
					this.BuildNumber < 0)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets the singleton instance of this object.
		/// </summary>
		public static ProductVersion Instance
		{
			get
			{
				// The cached instance is returned without locking, so concurrent first calls may
				// each query the service.
				if (_instance != null)
				{
					return _instance;
				}

				// Any failure returns the shared invalid instance without caching it, so the next
				// call tries again.
				try
				{
					using (Configuration service = ConfigurationFactory.GetInstance())
					{
						// A null result is cached as null, which causes a retry on the next call.
						_instance = service.GetProductVersion();
					}
				}
				catch
				{
					return InvalidProductVersion;
				}
				return _instance;
			}
		}
		#endregion

		#region Constructor ...

		/// <summary>
		/// Constructor.
		/// </summary>
		private ProductVersion()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="majorNumber"></param>
		/// <param name="minorNumber"></param>
		/// <param name="revisionNumber"></param>
		/// <param name="buildNumber"></param>
		public ProductVersion(int majorNumber, int minorNumber, int revisionNumber, int buildNumber)
		{
			this.MajorNumber = majorNumber;
			this.MinorNumber = minorNumber;
			this.RevisionNumber = revisionNumber;
			this.BuildNumber = buildNumber;
		}
		#endregion

		#region Methods ...
		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns></returns>
		/// <history>
		/// Revision # Date       Description
		/// 10.0.5.46  11/02/07   Initial revision.
		/// </history>
		public override string ToString()
		{
			return string.Format(VersionBuildNumberFormatString, this.MajorNumber, this.MinorNumber, this.RevisionNumber, this.BuildNumber);
		}
		#endregion
	}
}
