/*
 * Declares the configuration service that components reach through the framework: lifecycle hooks,
 * remoting host and port, and operations keyed by a ConfigurationLocator for reading, writing,
 * deleting and CRC-checking sections. Concrete subclasses supply every member.
 * CacheConfigurationValues shows one consumer: it takes an instance from
 * ConfigurationFactory.GetInstance inside a using block and reads the deployment values. The
 * service operations carry ComponentMethodType("visible"), while the lifecycle members do not.
 */
using System;
using System.Collections;
using TrackIt.Deployment.Common;
using TrackIt.Framework.Component;
using TrackIt.Utility.CodeGeneration;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Abstract class for the configuration implementation
    /// </summary>
    [ComponentName("Configuration")]
    [ComponentType("Service")]
    public abstract class Configuration : IService
    {
        #region IFrameworkComponent Members

        public abstract void OnDispose();

        public abstract void OnInit(object initData);

        public abstract void OnReinit(object initData);

        public abstract void OnRegister();

        public abstract void OnRelease();

        public abstract InstanceInformation GetInstanceInformation();

        /// <summary>
        /// CacheConfigurationValues wraps each factory instance in a using block, so
        /// implementations see Dispose at the end of every such lookup and must tolerate
        /// short-lived use.
        /// </summary>
        public abstract void Dispose();

        #endregion IFrameworkComponent Members

        public abstract AbstractConfigurationObserver Observer { get; set; }

        public abstract string Host { get; set; }

        public abstract int Port { get; set; }

        public abstract bool IsRunning { get; }

        #region IService Members

        [ComponentMethodType("visible")]
        public abstract ConfigurationSection GetRootSection(ConfigurationLocator locator);

        /// <summary>
        /// The CRC belongs to a section. Assigning ConfigurationData.Content calls ResetCrcValue on
        /// the owning section, so any change to content invalidates a value obtained earlier.
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, int rootSectionCRCValue);

        /// <summary>
        /// This overload and the other ContentType overloads mirror the locator-only forms, adding
        /// a ConfigurationContentType to pick which kind of content is returned.
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType);
        [ComponentMethodType("visible")]
        public abstract ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, int rootSectionCRCValue);

        [ComponentMethodType("visible")]
        public abstract ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName);

        [ComponentMethodType("visible")]
        public abstract ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType);

        [ComponentMethodType("visible")]
        public abstract int SetSection(ConfigurationLocator locator, ConfigurationSection section);

        [ComponentMethodType("visible")]
        public abstract void SetSections(ConfigurationLocator locator, IList sections);

        [ComponentMethodType("visible")]
        public abstract void DeleteSection(ConfigurationLocator locator, String sectionName);

        [ComponentMethodType("visible")]
        public abstract void DeleteAllSections(ConfigurationLocator locator);

        [ComponentMethodType("visible")]
        public abstract void ResetAllClientCacheChecksums();

        [ComponentMethodType("visible")]
        public abstract void ResetClientCacheChecksum(ConfigurationLocator configurationLocator);

        [ComponentMethodType("visible")]
        public abstract void DeleteClientCache();

        [ComponentMethodType("visible")]
        public abstract void DeleteClientCache(ConfigurationLocator configurationLocator);

        [ComponentMethodType("visible")]
        public abstract ProductVersion GetProductVersion();

        [ComponentMethodType("visible")]
        public abstract Version GetServiceVersion();

        /// <summary>
        /// ClientDataCacheRootPath depends on this result. A null ClientDataCacheDirectory makes it
        /// throw ConfigurationException with InvalidConfigurationValue, and the cache root stays
        /// unset for the next attempt.
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract DeploymentValues GetProductDeploymentValues();

        [ComponentMethodType("visible")]
        public abstract byte[] GetFileContent(ConfigurationLocator configurationLocator);

        [ComponentMethodType("visible")]
        public abstract TimeZoneInfo GetTrackItServerTimeZoneInfo();

        [ComponentMethodType("visible")]
        public abstract string GetTrackItServerTimeZoneName();

        #endregion IService Members

    }
}
