/*
 * Checks ConfigurationWebService against the in-process service. Its web methods return a
 * WebServicePayload whose bytes are the BinaryFormatter form of the service's result, and failures
 * come out as ConfigurationException. The tests also deserialize, through XmlSerializer, the XML
 * forms of a section list and of a locator, as a request would carry them.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using TrackIt.Deployment.Common;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    [Collection("Store")]
    public class ConfigurationWebServiceTests
    {
        private static readonly ConfigurationLocator CoreLocator = ConfigurationLocatorFactory.GetRampConfigurationLocator("TrackIt.Core.Configuration");

        /// <summary>
        /// Reverses the payload's binary serialization; the caller casts the result to the type the
        /// web method returns.
        /// </summary>
        private static object Decode(WebServicePayload payload)
        {
            return new BinaryFormatter().Deserialize(new MemoryStream(payload.Payload));
        }

        [Fact]
        public void WebMethodsReturnTheServiceResults()
        {
            ConfigurationWebService webService = new ConfigurationWebService();
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                ConfigurationSection section = (ConfigurationSection)Decode(webService.GetRootSection(CoreLocator));
                Assert.Equal(service.GetRootSection(CoreLocator).CrcValue, section.CrcValue);
                Assert.Equal("9000", section.GetAttributeValue("deploymentSpec", "remotingPort"));

                // Product versions are compared through ToString, the time zone name directly.
                Assert.Equal(service.GetProductVersion().ToString(), Decode(webService.GetProductVersion()).ToString());
                Assert.Equal(service.GetTrackItServerTimeZoneName(), Decode(webService.GetTrackItServerTimeZoneName()));
                ConfigurationLocator locator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.Web");
                // The SetSection payload holds the new CRC as a boxed int.
                int crc = (int)Decode(webService.SetSection(locator, section));
                Assert.Equal(crc, service.GetRootSection(locator).CrcValue);
                // On a current CRC the web method returns null itself, not a payload wrapping
                // null.
                Assert.Null(webService.VerifyRootSectionCRCValue(locator, crc));
            }
        }

        [Fact]
        public void SetSectionsStoresTheContentThatARequestCarries()
        {
            ConfigurationWebService webService = new ConfigurationWebService();
            ConfigurationLocator locator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.WebSections");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                byte[] content = service.GetFileContent(CoreLocator);
                // Builds a request-style list with one root section typed by xsi:type, whose
                // ConfigurationData.Content is the shipped file's bytes in Base64.
                string xml = "<sections xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><anyType xsi:type=\"ConfigurationSection\">"
                    + "<Name>Tests.WebSections</Name><IsRoot>true</IsRoot><ConfigurationData><Content>" + Convert.ToBase64String(content)
                    + "</Content></ConfigurationData></anyType></sections>";
                // The parameter type is read by reflection so the serializer matches SetSections'
                // signature; ConfigurationSection is added as an extra type so xsi:type can
                // resolve.
                Type sectionsType = typeof(ConfigurationWebService).GetMethod("SetSections").GetParameters()[1].ParameterType;
                XmlSerializer serializer = new XmlSerializer(sectionsType, null, new[] { typeof(ConfigurationSection) }, new XmlRootAttribute("sections"), null);

                webService.SetSections(locator, (ArrayList)serializer.Deserialize(new StringReader(xml)));

                // The stored file is exactly the carried content, and the attributes inside it
                // parse.
                Assert.Equal(content, service.GetFileContent(locator));
                Assert.Equal("9000", service.GetRootSection(locator).GetAttributeValue("deploymentSpec", "remotingPort"));
            }
        }

        [Fact]
        public void OtherFailuresAreWrappedInAConfigurationException()
        {
            ConfigurationWebService webService = new ConfigurationWebService();

            // A failure that is not a ConfigurationException, here a NullReferenceException, is
            // wrapped and kept as the InnerException.
            ConfigurationException wrapped = Assert.Throws<ConfigurationException>(() => webService.GetRootSection(null));
            Assert.IsType<NullReferenceException>(wrapped.InnerException);
            // A ConfigurationException from the service comes out with its
            // DeleteConfigurationError code.
            Assert.Same(ConfigurationErrorCode.DeleteConfigurationError,
                Assert.Throws<ConfigurationException>(() => webService.DeleteSection(CoreLocator, "missing")).ErrorCode);
        }

        [Fact]
        public void ALocatorIsReadFromItsXml()
        {
            // The xsi:type attribute makes the base-type serializer create a
            // RampConfigurationLocator, filling Key and AppConfigKey from their elements.
            string xml = "<ConfigurationLocator xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"RampConfigurationLocator\">"
                + "<Key>TrackIt.Core.Configuration</Key><AppConfigKey>RampConfig</AppConfigKey></ConfigurationLocator>";

            ConfigurationLocator locator = (ConfigurationLocator)new XmlSerializer(typeof(ConfigurationLocator)).Deserialize(new StringReader(xml));

            Assert.IsType<RampConfigurationLocator>(locator);
            Assert.Equal("TrackIt.Core.Configuration", locator.Key);
            Assert.Equal("RampConfig", locator.AppConfigKey);
        }
    }
}
