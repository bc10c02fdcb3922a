/*
 * Runs the configuration service against the files that the shared "Store" fixture lays under
 * CommonFiles. It covers reading the shipped root section, saving sections of every parameter type
 * and reading them back, checksum verification, the three content types, deletion, server files
 * and a malformed stored element. Each test opens its own service through
 * ConfigurationFactory.GetInstance inside a using block. Tests that write use a locator key of
 * their own, so their files never overlap. Results are checked against what the test set, against
 * the CRC the service returned, or against the raw stored bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TrackIt.Framework.ErrorHandling;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    /// <summary>
    /// Joins the "Store" collection, so StoreFixture is built once for the collection, replacing
    /// CommonFiles with a copy of ShippedConfig before these tests run.
    /// </summary>
    [Collection("Store")]
    public class ConfigurationServiceTests
    {
        /// <summary>
        /// Locator of the shipped TrackIt.Core.Configuration file, which this class only reads.
        /// </summary>
        private static readonly ConfigurationLocator CoreLocator = ConfigurationLocatorFactory.GetRampConfigurationLocator("TrackIt.Core.Configuration");

        /// <summary>
        /// Builds a three-level tree, root, then child, then grand, with the string parameter
        /// leaf="value" at the bottom. Each section is created with its parent and then attached by
        /// SetSubsection, so the link is set both ways; tests use the path child/grand and the leaf
        /// value to check that nesting survives a save and a load.
        /// </summary>
        private static ConfigurationSection NewRoot(string name)
        {
            ConfigurationSection root = new ConfigurationSection(name, "/", null);
            ConfigurationSection child = new ConfigurationSection("child", "/", root);
            root.SetSubsection(child);
            ConfigurationSection grandChild = new ConfigurationSection("grand", "/", child);
            child.SetSubsection(grandChild);
            grandChild.SetParameterValue("leaf", "value");
            return root;
        }

        [Fact]
        public void ReadsTheStoredRootSection()
        {
            // The default content type yields a section with parsed parameters and attributes but
            // an empty ConfigurationData.
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                Assert.True(service.IsRunning);
                ConfigurationSection root = service.GetRootSection(CoreLocator);

                Assert.Equal("TrackIt.Core.Configuration", root.Name);
                Assert.True(root.IsRoot);
                Assert.Equal("/", root.Path);
                Assert.Same(CoreLocator, root.Locator);
                Assert.Equal("Interceptor", root.GetAttributeValue("deploymentSpec", "instanceType"));
                Assert.Equal(0, root.ConfigurationData.Length);
                Assert.NotEqual(0, root.CrcValue);
                // Verifying with the CRC the caller already holds returns null, meaning its copy
                // is current.
                Assert.Null(service.VerifyRootSectionCRCValue(CoreLocator, root.CrcValue));
                // A key with no stored file gives null rather than an exception.
                Assert.Null(service.GetRootSection(ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.Missing")));
            }
        }

        [Fact]
        public void SavesEveryParameterTypeAndReadsItBack()
        {
            ConfigurationLocator locator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.RoundTrip");
            ConfigurationSection root = NewRoot("roundTrip");
            DateTime since = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);
            // Sets one parameter of each kind: integer, float, date-time, calendar, string list,
            // text, and an attribute on a parameter element.
            root.SetParameterValue("retries", -3);
            root.SetParameterValue("ratio", 0.1f);
            root.SetParameterValue("since", since);
            root.SetParameterValue("calendar", new JapaneseCalendar());
            root.SetParameterValue("list", new[] { "Core", "Web" });
            root.SetParameter(new TextConfigurationParameter("notes", "<free> & text", root));
            root.SetParameterAttributeValue("spec", "port", "9000");
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so saving and reloading 0.1f under
            // this culture checks that the stored form does not depend on the current culture; the
            // finally block puts the caller's culture back.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");

            try
            {
                using (Configuration service = ConfigurationFactory.GetInstance())
                {
                    // Only the grandchild is passed, yet the read-back root holds all of root's
                    // parameters, so SetSection stores the whole tree from the section's root.
                    int crc = service.SetSection(locator, ConfigurationSection.GetSubSection(root, "child/grand"));
                    ConfigurationSection read = service.GetRootSection(locator);

                    Assert.NotEqual(0, crc);
                    // SetSection also writes the new CRC onto the root that was passed in.
                    Assert.Equal(crc, root.CrcValue);
                    Assert.Equal(crc, read.CrcValue);
                    Assert.Equal(-3, ((IntegerConfigurationParameter)read.GetParameter("retries")).Value);
                    // The value comes back as a double with float rounding kept: (double)0.1f is
                    // 0.100000001490116…, not 0.1.
                    Assert.Equal((double)0.1f, ((FloatConfigurationParameter)read.GetParameter("ratio")).Value);
                    Assert.Equal(since, ((DateTimeConfigurationParameter)read.GetParameter("since")).Value);
                    Assert.IsType<JapaneseCalendar>(((DateConfigurationParameter)read.GetParameter("calendar")).Value);
                    Assert.Equal(new[] { "Core", "Web" }, ((ListConfigurationParameter)read.GetParameter("list")).Value);
                    Assert.Equal("<free> & text", ((TextConfigurationParameter)read.GetParameter("notes")).Value);
                    Assert.Equal("9000", read.GetAttributeValue("spec", "port"));
                    // GetSection takes the path with or without a leading slash, and a section
                    // below the root reports IsRoot false.
                    Assert.Equal("value", service.GetSection(locator, "/child/grand").GetStringParameterValue("leaf"));
                    Assert.Equal("child", service.GetSection(locator, "child").Name);
                    Assert.False(service.GetSection(locator, "child").IsRoot);

                    // GetFileContent returns the raw stored bytes, which are UTF-8 XML.
                    string stored = Encoding.UTF8.GetString(service.GetFileContent(locator));
                    Assert.Contains("<integer name=\"retries\">-3</integer>", stored);
                    // Text parameters are written inside CDATA, so the markup characters in the
                    // value are kept verbatim; a calendar is stored as its full type name.
                    Assert.Contains("<![CDATA[<free> & text]]>", stored);
                    Assert.Contains("<date name=\"calendar\">System.Globalization.JapaneseCalendar</date>", stored);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void VerifyHandsTheSectionBackAfterAChecksumReset()
        {
            ConfigurationLocator locator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.Verify");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                int crc = service.SetSection(locator, NewRoot("verify"));

                // A matching CRC returns null, for the default and for the Data content type
                // alike.
                Assert.Null(service.VerifyRootSectionCRCValue(locator, crc));
                Assert.Null(service.VerifyRootSectionCRCValue(locator, ConfigurationContentType.Data, crc));
                // A stale CRC gets the stored section back, carrying the current CRC.
                Assert.Equal(crc, service.VerifyRootSectionCRCValue(locator, crc + 1).CrcValue);

                // After the checksum for this locator is reset, even a matching CRC returns the
                // section, but only once: the next call returns null again.
                service.ResetClientCacheChecksum(locator);
                Assert.Equal("verify", service.VerifyRootSectionCRCValue(locator, crc).Name);
                Assert.Null(service.VerifyRootSectionCRCValue(locator, crc));

                // Resetting all checksums also makes a Model request return the section.
                service.ResetAllClientCacheChecksums();
                Assert.NotNull(service.VerifyRootSectionCRCValue(locator, ConfigurationContentType.Model, crc));
            }
        }

        [Fact]
        public void ReadsEachContentType()
        {
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                // Data gives the raw bytes with no parsed parameters, All gives both, and Model
                // gives parameters with empty data.
                byte[] stored = service.GetFileContent(CoreLocator);
                ConfigurationSection data = service.GetRootSection(CoreLocator, ConfigurationContentType.Data);
                ConfigurationSection all = service.GetRootSection(CoreLocator, ConfigurationContentType.All);
                ConfigurationSection model = service.GetRootSection(CoreLocator, ConfigurationContentType.Model);

                // The stored bytes equal the shipped file byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(StoreFixture.CommonFiles, "RampConfig", "TrackIt.Core.Configuration.xml")), stored);
                Assert.Equal("TrackIt.Core.Configuration", data.Name);
                Assert.False(data.HasParameters);
                Assert.Equal(stored, data.ConfigurationData.Content);
                Assert.Equal(stored, all.ConfigurationData.Content);
                Assert.True(all.HasParameters);
                Assert.NotEqual(0, all.CrcValue);
                // The CRC is the same whichever content type was asked for.
                Assert.Equal(all.CrcValue, data.CrcValue);
                Assert.Equal(0, model.ConfigurationData.Length);
                // GetSection with "/" and Data returns the root's raw content.
                Assert.Equal(stored, service.GetSection(CoreLocator, "/", ConfigurationContentType.Data).ConfigurationData.Content);
            }
        }

        [Fact]
        public void ADataRootIsStoredAsItsContent()
        {
            ConfigurationLocator source = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.DataSource");
            ConfigurationLocator copy = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.DataCopy");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                int sourceCrc = service.SetSection(source, NewRoot("data"));

                // Saving a Data-only section writes its bytes unchanged, so the copy's CRC equals
                // the source's and both files match. The copy keeps the section name "data" taken
                // from the content, not the copy's key.
                Assert.Equal(sourceCrc, service.SetSection(copy, service.GetRootSection(source, ConfigurationContentType.Data)));
                Assert.Equal(service.GetFileContent(source), service.GetFileContent(copy));
                Assert.Equal("data", service.GetRootSection(copy).Name);
                Assert.Equal("value", service.GetSection(copy, "child/grand").GetStringParameterValue("leaf"));
            }
        }

        [Fact]
        public void DeletesSections()
        {
            ConfigurationLocator locator = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.Delete");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                ConfigurationSection root = NewRoot("delete");
                root.SetSubsection(new ConfigurationSection("other", "/", root));
                // The tree now has two branches under the root: child/grand and other.
                service.SetSections(locator, new List<ConfigurationSection> { root });

                // Deleting a nested path removes only that subtree; the sibling "other" stays.
                service.DeleteSection(locator, "child/grand");
                Assert.Null(service.GetSection(locator, "child/grand"));
                Assert.NotNull(service.GetSection(locator, "other"));

                // An unknown path throws with DeleteConfigurationError, and the message ends in
                // the path that was asked for.
                ConfigurationException unknown = Assert.Throws<ConfigurationException>(() => service.DeleteSection(locator, "missing"));
                Assert.Same(ConfigurationErrorCode.DeleteConfigurationError, unknown.ErrorCode);
                Assert.Equal("Could not delete configuration information. Value: missing", unknown.Message);

                // Deleting the root by its own name removes the whole file, so GetFileContent
                // returns null.
                service.DeleteSection(locator, "/delete");
                Assert.Null(service.GetFileContent(locator));

                service.SetSection(locator, root);
                // DeleteAllSections also leaves no root behind.
                service.DeleteAllSections(locator);
                Assert.Null(service.GetRootSection(locator));
            }
        }

        [Fact]
        public void ServerFilesLieUnderTheirFolder()
        {
            // A server file locator resolves its relative, backslash-separated path under
            // CommonFiles/ServerFile.
            string path = Path.Combine(StoreFixture.CommonFiles, "ServerFile", "reports", "weekly.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "weekly");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                Assert.Equal("weekly", Encoding.UTF8.GetString(service.GetFileContent(ConfigurationLocatorFactory.GetServerFileLocator(@"reports\weekly.txt"))));
                // A missing server file reads as null.
                Assert.Null(service.GetFileContent(ConfigurationLocatorFactory.GetServerFileLocator(@"reports\daily.txt")));
            }
        }

        [Fact]
        public void AnUnknownElementIsAnInvalidParameterType()
        {
            // The file is written where this system locator key is read from: a folder named after
            // the key holding key.xml.
            string path = Path.Combine(StoreFixture.CommonFiles, "Tests.Unknown", "Tests.Unknown.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<section name=\"unknown\"><bogus name=\"x\">1</bogus></section>");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                // An element that names no known parameter type fails the read with
                // InvalidConfigurationParameterType instead of being skipped.
                ConfigurationException exception = Assert.Throws<ConfigurationException>(
                    () => service.GetRootSection(ConfigurationLocatorFactory.GetSystemConfigurationLocator("Tests.Unknown")));
                Assert.Same(ConfigurationErrorCode.InvalidConfigurationParameterType, exception.ErrorCode);
            }
        }
    }
}
