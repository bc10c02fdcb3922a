/*
 * Reads this component's deployment spec, raises its remoting port by one and saves it, then reads
 * the stored attribute back through a fresh configuration section so the printout shows what was
 * written. It then prints the logging configuration, the product version and the client cache path
 * as the library reports them.
 */
using System;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.Configuration.Example
{
    /// <summary>
    /// A caller of the library: changes this component's deployment spec and prints what the
    /// library reads.
    /// </summary>
    internal static class Program
    {
        private const string ComponentNamespace = "TrackIt.Core.Configuration";

        private static void Main()
        {
            ComponentDeploymentSpec spec = new ComponentDeploymentSpec(ComponentNamespace);
            Console.WriteLine("Remoting port: {0}", spec.RemotingPort);
            // The new port lives only in the spec object until SaveChanges; the section lookup
            // below reads the store, so it shows the saved value.
            spec.RemotingPort = spec.RemotingPort + 1;
            spec.SaveChanges();
            ConfigurationSection section = RampComponentConfiguration.GetComponentConfiguration(ComponentNamespace);
            Console.WriteLine("Remoting port saved: {0}", section.GetAttributeValue(ConfigurationConstants.DeploymentSpecParameterName,
                ConfigurationConstants.PortConfigParam));

            // Read separately from the deployment spec; nothing above changes it.
            LoggingConfiguration logging = RampComponentConfiguration.GetLoggingConfiguration();
            Console.WriteLine("Logging: file {0}.log, info {1}, warn {2}, debug {3}, categories {4}, files per level {5}, e-mail on error to {6}",
                logging.LogFileRootName, logging.EnableInfoLogging, logging.EnableWarnLogging, logging.EnableDebugLogging,
                String.Join(",", logging.LoggingCategoriesFilterCollection), String.Join(",", logging.LoggingFilesPerLevelCollection),
                logging.EmailOnErrorToAddress);
            Console.WriteLine("Product version: {0}", ProductVersion.Instance);
            Console.WriteLine("Client cache: {0}", CacheConfigurationValues.ConfigurationCachePath);
        }
    }
}
