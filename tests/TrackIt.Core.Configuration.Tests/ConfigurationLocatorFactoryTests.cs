/*
 * Tests ConfigurationLocatorFactory: locators are cached by kind and built key, so equal requests
 * return the same object, and each kind builds its key from its arguments in its own way. It also
 * checks that a missing key, username, host name or file name raises ConfigurationException
 * carrying that case's error code and exact message.
 */
using System;
using TrackIt.Utility.Common;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    public class ConfigurationLocatorFactoryTests
    {
        [Fact]
        public void CachesOneLocatorPerKindAndKey()
        {
            ConfigurationLocator ramp = ConfigurationLocatorFactory.GetRampConfigurationLocator("Factory.Component");
            // The host is appended to the key: "Factory.Component.remotehost".
            ConfigurationLocator remote = ConfigurationLocatorFactory.GetRampConfigurationLocator("Factory.Component", "Service", "remotehost");

            // Empty type and host give the same locator as the one-argument call.
            Assert.Same(ramp, ConfigurationLocatorFactory.GetRampConfigurationLocator("Factory.Component", "", ""));
            // The type takes no part in the key, so "Other" with the same host returns the cached
            // locator.
            Assert.Same(remote, ConfigurationLocatorFactory.GetRampConfigurationLocator("Factory.Component", "Other", "remotehost"));
            Assert.Equal("Factory.Component", ramp.Key);
            Assert.Equal("RampConfig", ramp.AppConfigKey);
            Assert.Equal("Factory.Component.remotehost", remote.Key);
            // With a type but no host, the key ends in this machine's host name.
            Assert.Equal("Factory.Component." + SystemUtility.GetHostName(),
                ConfigurationLocatorFactory.GetRampConfigurationLocator("Factory.Component", "Service").Key);

            ConfigurationLocator system = ConfigurationLocatorFactory.GetSystemConfigurationLocator("Factory.Key");
            Assert.Same(system, ConfigurationLocatorFactory.GetSystemConfigurationLocator("Factory.Key"));
            // The system and add-in kinds cache apart, even for the same key.
            Assert.NotSame(system, ConfigurationLocatorFactory.GetAddInConfigurationLocator("Factory.Key"));
            // A web user preferences id of "7" resolves to the user preferences key "Web.7" and so
            // to the same cached locator.
            Assert.Same(ConfigurationLocatorFactory.GetWebUserPreferencesConfigurationLocator("7"),
                ConfigurationLocatorFactory.GetUserPreferencesConfigurationLocator("Web.7"));
            // The username comes back upper-cased after the "TechnicianPreferences/" prefix.
            Assert.Equal("TechnicianPreferences/JDOE", ConfigurationLocatorFactory.GetTechnicianPreferencesLocator("jdoe").Key);
            // Folder, host and file name are joined with slashes.
            Assert.Equal("Logs/host1/a.txt", ConfigurationLocatorFactory.GetHostLogConfigurationLocator("Logs", "host1", "a.txt").Key);
            // The key is "RemoteControl" whatever argument is passed.
            Assert.Equal("RemoteControl", ConfigurationLocatorFactory.GetRemoteControlConfigurationLocator("Factory.Remote").Key);
            // A backslash in the file path becomes a hyphen.
            Assert.Equal("a-b.xml", ConfigurationLocatorFactory.GetServerFileLocator(@"a\b.xml").Key);
        }

        [Fact]
        public void MissingKeysRaiseTheirErrorCodes()
        {
            // Messages are compared verbatim, so the text must match the code's default message
            // exactly.
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorKey, "Missing config _locator _key.",
                () => ConfigurationLocatorFactory.GetRampConfigurationLocator(null));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorKey, "Missing config _locator _key.",
                () => ConfigurationLocatorFactory.GetGridConfigurationLocator("View", ""));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorUsername, "Missing username in UserConfigurationLocator.",
                () => ConfigurationLocatorFactory.GetTechnicianPreferencesLocator(""));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorUsername, "Missing username in UserConfigurationLocator.",
                () => ConfigurationLocatorFactory.GetReportsConfigurationLocator("Reports", ""));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorHostname, "Missing hostName in HostConfigurationLocator.",
                () => ConfigurationLocatorFactory.GetHostLogConfigurationLocator("Logs", "", "a.txt"));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorFilename, "Missing fileName in HostConfigurationLocator.",
                () => ConfigurationLocatorFactory.GetHostLogConfigurationLocator("Logs", "host1", null));
            AssertError(ConfigurationErrorCode.MissingConfigurationLocatorFilename, "Missing fileName in HostConfigurationLocator.",
                () => ConfigurationLocatorFactory.GetPreviewPaneConfigurationLocator("Preview", ""));
        }

        /// <summary>
        /// Assert.Same checks that the exception carries the very static code instance, not just an
        /// equal code string.
        /// </summary>
        private static void AssertError(ConfigurationErrorCode code, string message, Action call)
        {
            ConfigurationException exception = Assert.Throws<ConfigurationException>(call);
            Assert.Same(code, exception.ErrorCode);
            Assert.Equal(message, exception.Message);
        }
    }
}
