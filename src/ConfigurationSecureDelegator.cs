using System;
using System.Collections;
using System.Net.Sockets;
using TrackIt.Framework.Component;
using TrackIt.Utility.Common;
using TrackIt.Deployment.Common;
using System.Configuration;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// This interface is for configuration API's that are only available to programs running as root or service owner.
    /// </summary>
    public interface IConfigurationSecureDelegator : IDisposable
    {
        /// <summary>
        /// These operations are for callers running as root or as the service owner, as the summary
        /// above states. Implementations own a connection and must be disposed.
        /// </summary>
        InstanceInformation GetInstanceInformation();
        Boolean IsRunning { get;}
        String Host{ get; set; }
        Int32 Port{ get; set; }
        ConfigurationSection GetRootSection(ConfigurationLocator locator);
        /// <summary>
        /// The caller passes the CRC of the root section it already holds, and the delegator checks
        /// it against the current root section.
        /// </summary>
        ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue);

        ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType);
        /// <summary>
        /// This is the same CRC check restricted to one content type: all, data or model.
        /// </summary>
        ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue);

        ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName);
        ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType);
        /// <summary>
        /// The returned Int32 is the result the implementation reports for the stored section. Its
        /// meaning is not defined by this interface.
        /// </summary>
        Int32 SetSection(ConfigurationLocator locator, ConfigurationSection section);
        void SetSections(ConfigurationLocator locator, IList sections);
        void DeleteSection(ConfigurationLocator locator, String sectionName);
        void DeleteAllSections(ConfigurationLocator locator);
        /// <summary>
        /// This resets the checksums for every client cache. The overload below resets the one for
        /// a single locator.
        /// </summary>
        void ResetAllClientCacheChecksums();
        void ResetClientCacheChecksum(ConfigurationLocator configurationLocator);
        void DeleteClientCache();
        void DeleteClientCache(ConfigurationLocator configurationLocator);
        ProductVersion GetProductVersion();
        System.Version GetServiceVersion();
        DeploymentValues GetProductDeploymentValues();
        byte[] GetFileContent(ConfigurationLocator configurationLocator);
        TimeZoneInfo GetTrackItServerTimeZoneInfo();
        string GetTrackItServerTimeZoneName();

        // Methods only for internal use during Ramp initialization
        void OnInit(Object initData);
        /// <summary>
        /// OnInit through OnRelease are lifecycle hooks for Ramp initialization, not for general
        /// callers.
        /// </summary>
        void OnReinit(Object initData);
        void OnRegister();
        void OnDispose();
        void OnRelease();

    }

    /// <summary>
    /// This selects which part of a configuration section a read returns. All covers both Data and
    /// Model.
    /// </summary>
    public enum ConfigurationContentType
    {
        All,
        Data,
        Model
    }
}
