using System;
using System.Collections;
using System.Diagnostics;
using TrackIt.Core.Credential;
using TrackIt.Deployment.Common;
using TrackIt.Framework.Component;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    [DebuggerNonUserCode]
    public class ConfigurationInterceptor : Configuration
    {
        private static Boolean _logOnReleaseError = true;
        private static Boolean _logOnDisposeError = true;

        private SecurityCredentials _credentials;
        private IConfigurationSecureDelegator _secureDelegator;
        private AbstractConfigurationObserver _observer;


        public IConfigurationSecureDelegator SecureDelegator
        {
            get
            {
                return _secureDelegator;
            }

            set
            {
                _secureDelegator = value;
            }
        }

        public override String Host
        {
            get
            {
                return "N/A";
            }

            set
            {
            }
        }

        public override Int32 Port
        {
            get
            {
                return -1;
            }

            set
            {
            }
        }

        public override ConfigurationSection GetRootSection(ConfigurationLocator locator)
        {
            ConfigurationSection returnSection = SecureDelegator.GetRootSection(locator);
            return returnSection;
        }

        public override ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue)
        {
            ConfigurationSection returnSection = SecureDelegator.VerifyRootSectionCRCValue(locator, rootSectionCRCValue);
            return returnSection;
        }

        public override ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType)
        {
            ConfigurationSection returnSection = SecureDelegator.GetRootSection(locator, contentType);
            return returnSection;
        }

        public override ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue)
        {
            ConfigurationSection returnSection = SecureDelegator.VerifyRootSectionCRCValue(locator, contentType, rootSectionCRCValue);
            return returnSection;
        }

        public override ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName)
        {
            ConfigurationSection returnSection = SecureDelegator.GetSection(locator, sectionName);
            return returnSection;
        }

        public override ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType)
        {
            ConfigurationSection returnSection = SecureDelegator.GetSection(locator, sectionName, contentType);
            return returnSection;
        }

        public override Int32 SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            Int32 sectionCRCValue = SecureDelegator.SetSection(locator, section);
            return sectionCRCValue;
        }

        public override void SetSections(ConfigurationLocator locator, IList sections)
        {
            SecureDelegator.SetSections(locator, sections);
        }

        public override void DeleteSection(ConfigurationLocator locator, String sectionName)
        {
            SecureDelegator.DeleteSection(locator, sectionName);
        }

        public override void DeleteAllSections(ConfigurationLocator locator)
        {
            SecureDelegator.DeleteAllSections(locator);
        }

        public override void ResetAllClientCacheChecksums()
        {
            SecureDelegator.ResetAllClientCacheChecksums();
        }

        public override void ResetClientCacheChecksum(ConfigurationLocator configurationLocator)
        {
            SecureDelegator.ResetClientCacheChecksum(configurationLocator);
        }

        public override void DeleteClientCache()
        {
            SecureDelegator.DeleteClientCache();
        }

        public override void DeleteClientCache(ConfigurationLocator configurationLocator)
        {
            SecureDelegator.DeleteClientCache(configurationLocator);
        }

        public override ProductVersion GetProductVersion()
        {
            ProductVersion productVersion = SecureDelegator.GetProductVersion();
            return productVersion;
        }

        public override Version GetServiceVersion()
        {
            Version serviceVersion = SecureDelegator.GetServiceVersion();
            return serviceVersion;
        }

        public override DeploymentValues GetProductDeploymentValues()
        {
            DeploymentValues deploymentValues = SecureDelegator.GetProductDeploymentValues();
            return deploymentValues;
        }

        public override Byte[] GetFileContent(ConfigurationLocator configurationLocator)
        {
            Byte[] bytes = SecureDelegator.GetFileContent(configurationLocator);
            return bytes;
        }

        public override TimeZoneInfo GetTrackItServerTimeZoneInfo()
        {
            TimeZoneInfo timeZoneInfo = SecureDelegator.GetTrackItServerTimeZoneInfo();
            return timeZoneInfo;
        }

        public override string GetTrackItServerTimeZoneName()
        {
            string serverTimeZoneName = SecureDelegator.GetTrackItServerTimeZoneName();
            return serverTimeZoneName;
        }

        public override void OnInit(Object initData)
        {
            _credentials = (SecurityCredentials)initData;
            if (SecureDelegator == null)
            {
                SecureDelegator = new ConfigurationSecureDelegator();
            }
            SecureDelegator.OnInit(initData);
        }

        public override void OnReinit(Object initData)
        {
            if (SecureDelegator != null)
            {
                SecureDelegator.OnReinit(initData);
            }
        }

        public override void OnDispose()
        {
            Dispose();
        }

        public override void OnRegister()
        {
            if (SecureDelegator != null)
            {
                SecureDelegator.OnRegister();
            }
        }

        public override void OnRelease()
        {
            try
            {
                SecureDelegator.OnRelease();
                _logOnReleaseError = true;
            }
            catch (Exception exception)
            {
                if (_logOnReleaseError)
                {
                    ConfigurationLog.Error(exception, "Could not release the configuration service.");
                    _logOnReleaseError = false;
                }
            }
        }

        public override void Dispose()
        {
            try
            {
                if (SecureDelegator != null)
                {
                    SecureDelegator.OnDispose();
                    _logOnDisposeError = true;
                }
            }
            catch (Exception exception)
            {
                if (_logOnDisposeError)
                {
                    ConfigurationLog.Error(exception, "Could not dispose the configuration service.");
                    _logOnDisposeError = false;
                }
            }
            finally
            {
                SecureDelegator = null;
                _credentials = null;
                _observer = null;
            }
        }

        public override InstanceInformation GetInstanceInformation()
        {
            return SecureDelegator.GetInstanceInformation();
        }

        public override Boolean IsRunning
        {
            get
            {
                return SecureDelegator.IsRunning;
            }
        }

        public override AbstractConfigurationObserver Observer
        {
            get
            {
                return _observer;
            }

            set
            {
                _observer = value;
            }
        }
    }
}
