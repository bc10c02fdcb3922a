/*
 * Exposes the configuration operations as ASMX SOAP web methods. Each method gets a fresh instance
 * from ConfigurationFactory, makes one call on it, and lets the using block dispose it before
 * anything is serialized. Results are binary-serialized by GetPayload into a WebServicePayload
 * byte array rather than sent as typed SOAP XML, and operations without a result return nothing.
 * Exceptions derived from BaseException pass through unchanged; any other exception is wrapped in
 * a ConfigurationException, which ASP.NET reports to the client as a SOAP fault.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Services;
using TrackIt.Deployment.Common;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    [DebuggerNonUserCode]
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]
    public class ConfigurationWebService : WebService
    {
        /// <summary>
        /// ASP.NET creates a new object per request and the class has no fields, so no state
        /// carries over between calls.
        /// </summary>
        public ConfigurationWebService()
        {
        }

        /// <summary>
        /// Turns any serializable result into bytes: BinaryFormatter writes the object graph to a
        /// memory stream, and ToArray copies the written bytes into the payload. Clients must
        /// deserialize with BinaryFormatter and the same types. A non-serializable result throws
        /// SerializationException, which the callers wrap.
        /// </summary>
        private WebServicePayload GetPayload(Object o)
        {
            // BinaryFormatter can't serialize null: a null result, such as an unchanged section on verify, has no payload.
            if (o == null)
            {
                return null;
            }

            WebServicePayload payload = new WebServicePayload();
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            formatter.Serialize(stream, o);
            payload.Payload = stream.ToArray();
            return payload;
        }

        /// <summary>
        /// Each overload needs its own MessageName because SOAP names messages per method; these
        /// names join the method name with each parameter's type and name.
        /// </summary>
        [WebMethod(MessageName = "GetRootSectionConfigurationLocatorlocator")]
        public WebServicePayload GetRootSection(ConfigurationLocator locator)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                // When the factory cannot bootstrap it returns null. The using statement accepts
                // null, but the call inside then throws NullReferenceException, which the generic
                // catch wraps.
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    section = instance.GetRootSection(locator);
                }
                // Serialization happens after the using block has disposed the instance; only the
                // returned section is used from here on.
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                // Keeps framework exceptions and their error codes intact instead of wrapping them
                // again.
                throw;
            }
            catch (Exception exception)
            {
                // Other exceptions are wrapped without an error code, kept only as the inner
                // exception.
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "VerifyRootSectionCRCValueConfigurationLocatorlocatorintrootSectionCRCValue")]
        public WebServicePayload VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // The supplied CRC value is passed through unchanged, and the result, possibly
                    // null, goes to GetPayload like any other section.
                    section = instance.VerifyRootSectionCRCValue(locator, rootSectionCRCValue);
                }
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        /// <summary>
        /// Same as the locator-only overload with the content type passed through; the distinct
        /// MessageName keeps the two SOAP operations apart.
        /// </summary>
        [WebMethod(MessageName = "GetRootSectionConfigurationLocatorlocatorConfigurationContentTypecontentType")]
        public WebServicePayload GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    section = instance.GetRootSection(locator, contentType);
                }
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "VerifyRootSectionCRCValueConfigurationLocatorlocatorConfigurationContentTypecontentTypeintrootSectionCRCValue")]
        public WebServicePayload VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // Combines the content-type and CRC forms; a null result again yields a null
                    // payload.
                    section = instance.VerifyRootSectionCRCValue(locator, contentType, rootSectionCRCValue);
                }
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetSectionConfigurationLocatorlocatorstringsectionName")]
        public WebServicePayload GetSection(ConfigurationLocator locator, String sectionName)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // The section name reaches the instance exactly as sent; nothing here checks
                    // it for null or empty.
                    section = instance.GetSection(locator, sectionName);
                }
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetSectionConfigurationLocatorlocatorstringsectionNameConfigurationContentTypecontentType")]
        public WebServicePayload GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType)
        {
            WebServicePayload payload = null;

            try
            {
                ConfigurationSection section;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // The named section is read for the given content type; serialization and
                    // error handling match the other getters.
                    section = instance.GetSection(locator, sectionName, contentType);
                }
                payload = GetPayload(section);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "SetSectionConfigurationLocatorlocatorConfigurationSectionsection")]
        public WebServicePayload SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            WebServicePayload payload = null;

            try
            {
                Int32 sectionCRCValue;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    sectionCRCValue = instance.SetSection(locator, section);
                }
                // The Int32 result is boxed and serialized, so this payload is never null and
                // deserializes back to an Int32.
                payload = GetPayload(sectionCRCValue);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "SetSectionsConfigurationLocatorlocatorIListsections")]
        public void SetSections(ConfigurationLocator locator, System.Collections.ArrayList sections)
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    instance.SetSections(locator, sections);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "DeleteSectionConfigurationLocatorlocatorstringsectionName")]
        public void DeleteSection(ConfigurationLocator locator, String sectionName)
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // Void methods send back only an empty SOAP response, so success shows only as
                    // the absence of a fault.
                    instance.DeleteSection(locator, sectionName);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "DeleteAllSectionsConfigurationLocatorlocator")]
        public void DeleteAllSections(ConfigurationLocator locator)
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // Takes the locator alone and returns nothing; failures follow the same
                    // rethrow-or-wrap rule as every method here.
                    instance.DeleteAllSections(locator);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "ResetAllClientCacheChecksums")]
        public void ResetAllClientCacheChecksums()
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // Has no parameters, so the single MessageName matches the method name.
                    instance.ResetAllClientCacheChecksums();
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "ResetClientCacheChecksumConfigurationLocatorconfigurationLocator")]
        public void ResetClientCacheChecksum(ConfigurationLocator configurationLocator)
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    instance.ResetClientCacheChecksum(configurationLocator);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "DeleteClientCache")]
        public void DeleteClientCache()
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    // The no-argument and locator overloads of DeleteClientCache are told apart
                    // only by their MessageName values.
                    instance.DeleteClientCache();
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "DeleteClientCacheConfigurationLocatorconfigurationLocator")]
        public void DeleteClientCache(ConfigurationLocator configurationLocator)
        {
            try
            {
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    instance.DeleteClientCache(configurationLocator);
                }
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
        }

        [WebMethod(MessageName = "GetProductVersion")]
        public WebServicePayload GetProductVersion()
        {
            WebServicePayload payload = null;

            try
            {
                ProductVersion productVersion;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    productVersion = instance.GetProductVersion();
                }
                // ProductVersion must be serializable for BinaryFormatter, or GetPayload throws
                // and the call fails as a wrapped ConfigurationException.
                payload = GetPayload(productVersion);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetServiceVersion")]
        public WebServicePayload GetServiceVersion()
        {
            WebServicePayload payload = null;

            try
            {
                System.Version version;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    version = instance.GetServiceVersion();
                }
                // System.Version is serializable, so the payload is non-null whenever the instance
                // returns a version.
                payload = GetPayload(version);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetProductDeploymentValues")]
        public WebServicePayload GetProductDeploymentValues()
        {
            WebServicePayload payload = null;

            try
            {
                DeploymentValues deploymentValues;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    deploymentValues = instance.GetProductDeploymentValues();
                }
                // Deployment values travel in the same opaque byte format as every other result.
                payload = GetPayload(deploymentValues);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetFileContentConfigurationLocatorconfigurationLocator")]
        public WebServicePayload GetFileContent(ConfigurationLocator configurationLocator)
        {
            WebServicePayload payload = null;

            try
            {
                Byte[] bytes;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    bytes = instance.GetFileContent(configurationLocator);
                }
                // The byte array is not sent raw: BinaryFormatter wraps it, so clients must
                // deserialize the payload to get the file bytes back. A null array gives a null
                // payload.
                payload = GetPayload(bytes);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetTrackItServerTimeZoneInfo")]
        public WebServicePayload GetTrackItServerTimeZoneInfo()
        {
            WebServicePayload payload = null;

            try
            {
                System.TimeZoneInfo timeZoneInfo;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    timeZoneInfo = instance.GetTrackItServerTimeZoneInfo();
                }
                // TimeZoneInfo is serializable, so the whole zone definition, including its
                // adjustment rules, reaches the client.
                payload = GetPayload(timeZoneInfo);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }

        [WebMethod(MessageName = "GetTrackItServerTimeZoneName")]
        public WebServicePayload GetTrackItServerTimeZoneName()
        {
            WebServicePayload payload = null;

            try
            {
                String serverTimeZoneName;
                using (Configuration instance = ConfigurationFactory.GetInstance())
                {
                    serverTimeZoneName = instance.GetTrackItServerTimeZoneName();
                }
                // Even the plain name string goes through BinaryFormatter, which keeps one payload
                // format for every result.
                payload = GetPayload(serverTimeZoneName);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new ConfigurationException(exception);
            }
            return payload;
        }
    }
}
