using System;
using System.IO;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    /// <summary>
    /// Lays a fresh copy of the shipped configuration in the CommonFilesFolder of App.config.
    /// </summary>
    public class StoreFixture
    {
        public static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string CommonFiles = Path.Combine(BaseDirectory, "CommonFiles");

        public StoreFixture()
        {
            if (Directory.Exists(CommonFiles))
            {
                Directory.Delete(CommonFiles, true);
            }
            foreach (string file in Directory.GetFiles(Path.Combine(BaseDirectory, "ShippedConfig"), "*", SearchOption.AllDirectories))
            {
                Restore(file.Substring(Path.Combine(BaseDirectory, "ShippedConfig").Length + 1));
            }
        }

        /// <summary>
        /// Puts a shipped file back as it was shipped.
        /// </summary>
        public static void Restore(string relativePath)
        {
            string target = Path.Combine(CommonFiles, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(Path.Combine(BaseDirectory, "ShippedConfig", relativePath), target, true);
        }

        /// <summary>
        /// Runs the action in a new application domain, with fresh static caches and the given
        /// configuration file.
        /// </summary>
        public static void InNewDomain(string configurationFile, CrossAppDomainDelegate action)
        {
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = BaseDirectory, ConfigurationFile = configurationFile };
            AppDomain domain = AppDomain.CreateDomain("Test" + Guid.NewGuid().ToString("N"), null, setup);
            try
            {
                domain.DoCallBack(action);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    [CollectionDefinition("Store")]
    public class StoreCollection : ICollectionFixture<StoreFixture>
    {
    }
}
