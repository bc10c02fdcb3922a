/*
 * Exercises the static RampComponentConfiguration helpers: reading a component's root section by
 * name, its deployment spec, default and framework sections, saving, remote configuration, and
 * building the logging configuration from the stored logging section. The static RemoteServiceName
 * changes which stored file a component is saved to and read from, so the test that sets it puts
 * it back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    [Collection("Store")]
    public class RampComponentConfigurationTests
    {
        /// <summary>
        /// Makes a root section whose deploymentSpec parameter carries a RemotingServiceName and a
        /// remotingHost of "remotehost"; tests vary only the service name.
        /// </summary>
        private static ConfigurationSection NewComponent(string name, string remotingServiceName)
        {
            ConfigurationSection root = new ConfigurationSection(name, "/", null);
            root.SetParameterAttributeValue("deploymentSpec", "RemotingServiceName", remotingServiceName);
            root.SetParameterAttributeValue("deploymentSpec", "remotingHost", "remotehost");
            return root;
        }

        [Fact]
        public void GetsAndSavesComponentConfiguration()
        {
            ConfigurationSection section = RampComponentConfiguration.GetComponentConfiguration("TrackIt.Core.Configuration");
            Assert.Equal("9000", RampComponentConfiguration.GetDeploymentSpec(section).GetAttributeValue("remotingPort"));
            // The default configuration is read from the component name with ".Default" appended.
            Assert.Equal("TrackIt.Core.Configuration.Default", RampComponentConfiguration.GetComponentConfigurationDefault("TrackIt.Core.Configuration").Name);
            Assert.Equal("TrackIt.Framework.Component", RampComponentConfiguration.GetComponentFrameworkConfigurationSection().Name);

            RampComponentConfiguration.SaveComponentConfiguration("Tests.Saved", NewComponent("saved", ""));
            Assert.Equal("remotehost", RampComponentConfiguration.GetDeploymentSpec("Tests.Saved").GetAttributeValue("remotingHost"));

            // Saving a section that is not a root fails with InvalidConfigurationSection.
            ConfigurationException notRoot = Assert.Throws<ConfigurationException>(() => RampComponentConfiguration.SaveComponentConfiguration(
                "Tests.Saved", new ConfigurationSection("child", "/", section)));
            Assert.Same(ConfigurationErrorCode.InvalidConfigurationSection, notRoot.ErrorCode);
        }

        [Fact]
        public void AMissingSectionIsAComponentInitializationError()
        {
            ConfigurationException exception = Assert.Throws<ConfigurationException>(
                () => RampComponentConfiguration.GetComponentConfiguration("Tests.NotStored"));

            // A component with no stored section fails with ComponentInitializationError, and the
            // message names the component and its locator spec; the ComponentDeploymentSpec
            // constructor fails the same way.
            Assert.Same(ErrorCode.ComponentInitializationError, exception.ErrorCode);
            Assert.Contains("Tests.NotStored  Locator spec = Tests.NotStored.", exception.Message);
            Assert.Same(ErrorCode.ComponentInitializationError,
                Assert.Throws<ConfigurationException>(() => new ComponentDeploymentSpec("Tests.NotStored")).ErrorCode);
        }

        [Fact]
        public void RemoteLocatorsComeFromTheDeploymentSpec()
        {
            RampComponentConfiguration.SaveComponentConfiguration("Tests.Remote", NewComponent("local", "Service"));
            RampComponentConfiguration.SaveComponentConfiguration("Tests.Local", NewComponent("local", ""));
            // Tests.Remote names the service "Service", while Tests.Local leaves it empty.
            RampComponentConfiguration.SaveComponentRemoteConfiguration("Tests.Remote", NewComponent("remote", ""));

            Assert.Equal("remote", RampComponentConfiguration.GetComponentRemoteConfiguration("Tests.Remote").Name);
            // Remote configuration is written to a file named after the component key and the
            // remotingHost from its deployment spec.
            Assert.True(File.Exists(Path.Combine(StoreFixture.CommonFiles, "RampConfig", "Tests.Remote.remotehost.xml")));
            // For a component without a service name, the remote read returns the local section
            // itself.
            Assert.Equal("local", RampComponentConfiguration.GetComponentRemoteConfiguration("Tests.Local").Name);

            // With RemoteServiceName matching the component's service, saving and reading use a
            // file named after the component key and this machine's host name.
            RampComponentConfiguration.RemoteServiceName = "Service";
            try
            {
                RampComponentConfiguration.SaveComponentConfiguration("Tests.Remote", NewComponent("client", ""));
                Assert.True(File.Exists(Path.Combine(StoreFixture.CommonFiles, "RampConfig", "Tests.Remote." + SystemUtility.GetHostName() + ".xml")));
                Assert.Equal("client", RampComponentConfiguration.GetComponentConfiguration("Tests.Remote").Name);
                // The framework section is still found while the remote service name is set.
                Assert.Equal("TrackIt.Framework.Component", RampComponentConfiguration.GetComponentFrameworkConfigurationSection().Name);
            }
            finally
            {
                RampComponentConfiguration.RemoteServiceName = String.Empty;
            }
        }

        [Fact]
        public void BuildsTheLoggingConfigurationFromTheStoredSection()
        {
            // Every value below comes from the shipped logging section.
            LoggingConfiguration configuration = RampComponentConfiguration.GetLoggingConfiguration();

            Assert.Equal("|", configuration.LogRecordSeparator);
            Assert.Equal("Service", configuration.LogFileRootName);
            Assert.True(configuration.EnableFileLogging);
            Assert.True(configuration.EnableInfoLogging);
            Assert.False(configuration.EnableDebugLogging);
            Assert.True(configuration.EnableOriginatorTrace);
            Assert.Equal(3, configuration.NumberOfRolloverFiles);
            Assert.Equal(10000000, configuration.LogFileRolloverBytes);
            Assert.Equal(new[] { "Core", "Web" }, configuration.LoggingCategoriesFilterCollection);
            Assert.Equal(new[] { "TrackIt.Core.Configuration" }, configuration.LoggingAssembliesFilterCollection);
            Assert.Equal(new[] { "Error" }, configuration.LoggingFilesPerLevelCollection);
            Assert.True(configuration.EnableEmailOnErrorLevel);
            Assert.Equal("127.0.0.1", configuration.EmailOnErrorServerHost);
            Assert.Equal("admin@localhost", configuration.EmailOnErrorToAddress);
            Assert.False(configuration.EnableEmailOnFatalLevel);
            Assert.Null(configuration.EmailOnFatalSubject);
        }

        [Fact]
        public void LoggingFallsBackOnMissingValues()
        {
            string shipped = Path.Combine("RampConfig", "TrackIt.Utility.Common.Logging.xml");
            ConfigurationSection section = RampComponentConfiguration.GetComponentConfiguration("TrackIt.Utility.Common.Logging");
            // Removes the file name and roll size and sets the rollover count to 12, to see which
            // defaults take their place.
            section.DeleteParameter("logFileName");
            section.DeleteParameter("logFileRollSize");
            section.SetParameterAttributeValue("maximumNumberOfRolloverFiles", "value", "12");
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Utility.Common.Logging", section);
            try
            {
                LoggingConfiguration configuration = RampComponentConfiguration.GetLoggingConfiguration();

                Assert.Equal(LoggingConstants.DefaultLogFileRootName, configuration.LogFileRootName);
                Assert.Equal(10000000, configuration.LogFileRolloverBytes);
                // The stored 12 is not used; the count comes back as 5.
                Assert.Equal(5, configuration.NumberOfRolloverFiles);
                // The missing roll size is logged as a warning to the default log file in the base
                // directory.
                Assert.Contains(File.ReadAllLines(Path.Combine(StoreFixture.BaseDirectory, LoggingConstants.DefaultLogFileRootName + ".log")),
                    line => line.Contains("Invalid log file roll size: . Using default size."));
            }
            finally
            {
                // The logging file is put back as shipped, since the fixture copies it only once
                // for the whole collection.
                StoreFixture.Restore(shipped);
            }
        }
    }
}
