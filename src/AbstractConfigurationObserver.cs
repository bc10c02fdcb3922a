/*
 * Declares a before-and-after hook pair for each configuration operation: reading root and named
 * sections, verifying root-section CRC values, writing and deleting sections, resetting client
 * cache checksums, deleting client caches, and reading versions, deployment values, file content
 * and server time zone data. Every member is abstract, so a concrete observer must override all of
 * them even when it cares about only a few. Each Pre/Post pair takes the same arguments as the
 * Configuration operation of the same name, and no hook receives that operation's result.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these members rather than into them.
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class AbstractConfigurationObserver
    {
        /// <summary>
        /// Overloads pair by signature: these two take only the locator, while the pair further
        /// down also carries the content type, so an implementation can tell the two GetRootSection
        /// forms apart.
        /// </summary>
        public abstract void PreGetRootSection(ConfigurationLocator locator);
        public abstract void PostGetRootSection(ConfigurationLocator locator);

        /// <summary>
        /// The CRC value is the one supplied with the verify call, handed to both the Pre and the
        /// Post hook unchanged.
        /// </summary>
        public abstract void PreVerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue);
        public abstract void PostVerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue);

        public abstract void PreGetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType);
        public abstract void PostGetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType);

        public abstract void PreVerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue);
        public abstract void PostVerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue);

        public abstract void PreGetSection(ConfigurationLocator locator, String sectionName);
        public abstract void PostGetSection(ConfigurationLocator locator, String sectionName);

        public abstract void PreGetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType);
        public abstract void PostGetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType);

        /// <summary>
        /// The Post hook for a write gets the section that was passed in, not the Int32 that
        /// Configuration.SetSection returns.
        /// </summary>
        public abstract void PreSetSection(ConfigurationLocator locator, ConfigurationSection section);
        public abstract void PostSetSection(ConfigurationLocator locator, ConfigurationSection section);

        /// <summary>
        /// The list is the non-generic IList, as in Configuration.SetSections, so its elements
        /// arrive untyped.
        /// </summary>
        public abstract void PreSetSections(ConfigurationLocator locator, IList sections);
        public abstract void PostSetSections(ConfigurationLocator locator, IList sections);

        public abstract void PreDeleteSection(ConfigurationLocator locator, String sectionName);
        public abstract void PostDeleteSection(ConfigurationLocator locator, String sectionName);

        public abstract void PreDeleteAllSections(ConfigurationLocator locator);
        public abstract void PostDeleteAllSections(ConfigurationLocator locator);

        /// <summary>
        /// Operations without arguments get hooks without arguments.
        /// </summary>
        public abstract void PreResetAllClientCacheChecksums();
        public abstract void PostResetAllClientCacheChecksums();

        public abstract void PreResetClientCacheChecksum(ConfigurationLocator configurationLocator);
        public abstract void PostResetClientCacheChecksum(ConfigurationLocator configurationLocator);

        /// <summary>
        /// DeleteClientCache has one pair without and one pair with a locator, mirroring its two
        /// overloads.
        /// </summary>
        public abstract void PreDeleteClientCache();
        public abstract void PostDeleteClientCache();

        public abstract void PreDeleteClientCache(ConfigurationLocator configurationLocator);
        public abstract void PostDeleteClientCache(ConfigurationLocator configurationLocator);

        public abstract void PreGetProductVersion();
        public abstract void PostGetProductVersion();


        public abstract void PreGetServiceVersion();
        public abstract void PostGetServiceVersion();

        public abstract void PreGetProductDeploymentValues();
        public abstract void PostGetProductDeploymentValues();

        public abstract void PreGetFileContent(ConfigurationLocator configurationLocator);
        public abstract void PostGetFileContent(ConfigurationLocator configurationLocator);

        public abstract void PreGetTrackItServerTimeZoneInfo();
        public abstract void PostGetTrackItServerTimeZoneInfo();

        public abstract void PreGetTrackItServerTimeZoneName();
        public abstract void PostGetTrackItServerTimeZoneName();
    }
}
