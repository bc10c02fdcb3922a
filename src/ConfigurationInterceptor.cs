/*
 * Implements Configuration by handing every operation and lifecycle call to an
 * IConfigurationSecureDelegator. OnInit stores the init data as credentials and creates a
 * ConfigurationSecureDelegator unless one was assigned beforehand, then initializes it. The
 * operations assume OnInit has run and Dispose has not, since Dispose clears the delegator.
 * Release and dispose failures are logged rather than thrown, and static flags limit logging to
 * the first failure in a run of failures.
 */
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
        /// <summary>
        /// Shared by all instances: once a failed release is logged, further release failures stay
        /// silent until some release succeeds and sets the flag back.
        /// </summary>
        private static Boolean _logOnReleaseError = true;
        /// <summary>
        /// Same scheme for disposal failures, independent of the release flag.
        /// </summary>
        private static Boolean _logOnDisposeError = true;

        /// <summary>
        /// Set from OnInit and cleared by Dispose.
        /// </summary>
        private SecurityCredentials _credentials;
        private IConfigurationSecureDelegator _secureDelegator;
        private AbstractConfigurationObserver _observer;


        /// <summary>
        /// Can be assigned before OnInit to supply a different delegator, because OnInit only
        /// creates one when this is null.
        /// </summary>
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

        /// <summary>
        /// Reports a fixed placeholder and discards assignments, so a host set on this instance, as
        /// the factory does when given one, has no effect.
        /// </summary>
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

        /// <summary>
        /// Likewise reports -1 and discards any assigned port.
        /// </summary>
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

        /// <summary>
        /// This and every operation below forward their arguments and result unchanged. With no
        /// delegator, before OnInit or after Dispose, they throw NullReferenceException.
        /// </summary>
        public override ConfigurationSection GetRootSection(ConfigurationLocator locator)
        {
            return SecureDelegator.GetRootSection(locator);
        }

        public override ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue)
        {
            return SecureDelegator.VerifyRootSectionCRCValue(locator, rootSectionCRCValue);
        }

        public override ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType)
        {
            return SecureDelegator.GetRootSection(locator, contentType);
        }

        public override ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue)
        {
            return SecureDelegator.VerifyRootSectionCRCValue(locator, contentType, rootSectionCRCValue);
        }

        public override ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName)
        {
            return SecureDelegator.GetSection(locator, sectionName);
        }

        public override ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType)
        {
            return SecureDelegator.GetSection(locator, sectionName, contentType);
        }

        public override Int32 SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            return SecureDelegator.SetSection(locator, section);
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
            return SecureDelegator.GetProductVersion();
        }

        public override Version GetServiceVersion()
        {
            return SecureDelegator.GetServiceVersion();
        }

        public override DeploymentValues GetProductDeploymentValues()
        {
            return SecureDelegator.GetProductDeploymentValues();
        }

        public override Byte[] GetFileContent(ConfigurationLocator configurationLocator)
        {
            return SecureDelegator.GetFileContent(configurationLocator);
        }

        public override TimeZoneInfo GetTrackItServerTimeZoneInfo()
        {
            return SecureDelegator.GetTrackItServerTimeZoneInfo();
        }

        public override string GetTrackItServerTimeZoneName()
        {
            return SecureDelegator.GetTrackItServerTimeZoneName();
        }

        public override void OnInit(Object initData)
        {
            // A direct cast: null is accepted, but a non-null value that isn't SecurityCredentials
            // throws InvalidCastException before any delegator exists.
            _credentials = (SecurityCredentials)initData;
            if (SecureDelegator == null)
            {
                SecureDelegator = new ConfigurationSecureDelegator();
            }
            // The delegator receives the original init data, not the cast credentials.
            SecureDelegator.OnInit(initData);
        }

        public override void OnReinit(Object initData)
        {
            // Reinit, register and dispose skip a missing delegator instead of failing.
            if (SecureDelegator != null)
            {
                SecureDelegator.OnReinit(initData);
            }
        }

        /// <summary>
        /// Lifecycle disposal and IDisposable disposal share the same path.
        /// </summary>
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
                // A missing delegator raises NullReferenceException here, which the catch logs
                // like any other release failure.
                SecureDelegator.OnRelease();
                // A successful release re-arms logging for the next failure.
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
                // Runs whether or not disposal threw, so the instance always ends up without
                // delegator, credentials or observer. A second Dispose then skips the delegator
                // and only clears these again.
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

        /// <summary>
        /// Stored here and cleared by Dispose.
        /// </summary>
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
