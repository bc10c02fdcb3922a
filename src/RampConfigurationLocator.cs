using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
	/// <summary>
	/// Specialized ConfigurationLocator handler that knows how to build and manipulate
	/// locator spec for RAMP components. RAMP comonents have locator spec constructed out of
	/// the component namespace, followed by the hostname when a remote Ramp configuration service is used.
	/// For instance, suppose you want to get the remote configuration section out of a Configuration service
	/// running in a machine named MyRampMachine for the component TrackIt.Core.Svm. Here is what the locator looks like:
	/// Remote locator spec = TrackIt.Core.Svm.MyRampMachine
	/// </summary>
	/// <history>
	/// Revision #   Date          Description
	/// 11.0.0.0     11/12/2013    Replaced asserts in ConfigurationLocators with ConfigurationExceptions.
	/// 10.0.6.267   4/2/2009      Removed spurious dependency on the System.Web.Services namespace.
	/// 10.0.5.6   10/8/2007    Initial version.
	/// </history>
	[Serializable]
	public class RampConfigurationLocator : ConfigurationLocator
	{
	
		public const string TypeKey = "Ramp";

		private const string LocatorAppConfigKey = "RampConfig";

		[System.Xml.Serialization.XmlIgnore]
		public string ComponentNamespace
		{
			get
			{
				return this._componentNamespace;
			}
			protected set
			{
				this._componentNamespace = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public string RemoteServiceName
		{
			get
			{
				return this._remoteServiceName;
			}
			protected set
			{
				this._remoteServiceName = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public string RemoteServiceHost
		{
			get
			{
				return this._remoteServiceHost;
			}
			protected set
			{
				this._remoteServiceHost = value;
			}
		}

		private string _componentNamespace = String.Empty;
		private string _remoteServiceName = String.Empty;
		private string _remoteServiceHost = String.Empty;

		/// <summary>
		/// Constructor added only for serialization purposes. (see reference on "Object Cloning)
		/// </summary>
		protected RampConfigurationLocator()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <history>
		/// Revision #   Date      Description
		/// 10.0.5.6   10/8/2007  initial version.
		/// 11.0.0.220 2/11/2011  Adjusted contructors to properly accept remoteServiceName
		/// </history>
		public RampConfigurationLocator(string componentNamespace)
		{

			// With no service name the key is the namespace alone, matching FormLocatorKey with an
			// empty service name.
			this.ComponentNamespace = componentNamespace;
			this._key = componentNamespace;
			this._appConfigKey = RampConfigurationLocator.LocatorAppConfigKey;
		}

		/// <summary>
		/// Creates a RAMP configuration locator considering only the remote service name (i.e. assumes local machine as remote service host).
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <param name="serviceName"></param>
		public RampConfigurationLocator(string componentNamespace, string serviceName)
			: this(componentNamespace, serviceName, String.Empty)
		{

		}

		/// <summary>
		/// Creates a RAMP configuration locator considering a component namespace, a remote service name and remote service host.
		/// </summary>
		/// <param name="componentNamespace"></param>
		/// <param name="serviceName"></param>
		/// <param name="serviceHostName"></param>
		/// <history>
		/// Revision #   Date      Description
		/// 11.0.0.220 2/11/2011  Adjusted contructors to properly accept remoteServiceName
		/// </history>
		public RampConfigurationLocator(string componentNamespace, string serviceName, string serviceHostName)
		{
			this.ComponentNamespace = componentNamespace;
			this.RemoteServiceName = serviceName;

			// An empty or null host defaults to this machine's host name, so a service name alone
			// still yields a host-qualified key.
			if (serviceHostName.IsEmptyOrNullString())
			{
				this.RemoteServiceHost = SystemUtility.GetHostName();
			}
			else
			{
				this.RemoteServiceHost = serviceHostName;
			}

			// The service name only decides whether the host is appended and never appears in the
			// key itself.
			this._key = FormLocatorKey(ComponentNamespace, RemoteServiceName, RemoteServiceHost);
			this._appConfigKey = RampConfigurationLocator.LocatorAppConfigKey;
		}

        /// <summary>
        /// Generates locator key to be used as many places across the environment in order to be deterministic.
        /// </summary>
        /// <param name="componentNamespace">The component's default namespace</param>
        /// <param name="serviceName">The remoting service name to be used. </param>
        /// <param name="serviceHostName">The remoting host.</param>
        /// <returns></returns>
        /// <history>
        /// Revision #   Date       Description
        /// 9.0.2.0     4/28/2009  Initial version
        /// </history>
        public static string FormLocatorKey(string componentNamespace, string serviceName, string serviceHostName)
        {
            // Key rules: with a service name the result is "namespace.host", so TrackIt.Core.Svm
            // on MyRampMachine gives "TrackIt.Core.Svm.MyRampMachine"; without one it is the
            // namespace alone. Locators built elsewhere must use this to match.
            string locatorKey = null;
            if (serviceName.IsNotEmptyOrNullString())
            {
                if (serviceHostName.IsEmptyOrNullString())
                {
                    // A missing host falls back to the local host name, so local and remote
                    // callers on one machine form the same key.
                    serviceHostName = SystemUtility.GetHostName();
                }
                locatorKey = string.Format("{0}.{1}", componentNamespace, serviceHostName);
            }
            else
            {
                locatorKey = componentNamespace;
            }
            return locatorKey;
        }


        public static string FormLocatorKey(string componentNamespace, string serviceName)
        {
            // Passing null for the host makes the local host name the host part whenever a service
            // name is given.
            return FormLocatorKey(componentNamespace, serviceName, null);
        }
	}
}
