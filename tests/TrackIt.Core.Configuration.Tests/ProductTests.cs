/*
 * Checks the product version read from the DBDeploymentLog table in PostgreSQL, the client cache
 * folder with its version file and purge, and the error raised when the cache directory setting is
 * missing. The cache paths are static values, so fresh state is had through
 * StoreFixture.InNewDomain, which runs a delegate in a new application domain with a chosen
 * configuration file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using TrackIt.Framework.ErrorHandling;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    [Collection("Store")]
    public class ProductTests
    {
        /// <summary>
        /// This test host's configuration file, handed to new domains so they read the same
        /// settings.
        /// </summary>
        private static readonly string ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

        /// <summary>
        /// Runs a statement on the ProductDatabase connection string. Each value is added as a
        /// positional parameter in order, so $1 to $n take the values as given.
        /// </summary>
        private static void Execute(string sql, params int[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ProductDatabase"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                foreach (int value in values)
                {
                    command.Parameters.AddWithValue(value);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ReadsTheProductVersionFromTheLatestDeployment()
        {
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                // With no deployment rows, reading the version fails with
                // InvalidConfigurationValue.
                Execute("delete from DBDeploymentLog");
                Assert.Same(ErrorCode.InvalidConfigurationValue, Assert.Throws<ConfigurationException>(() => service.GetProductVersion()).ErrorCode);

                Execute("insert into DBDeploymentLog (ReleaseMajorNumber, ReleaseMinorNumber, ReleaseRevisionNumber, ReleaseBuildNumber) values ($1, $2, $3, $4)", 12, 3, 4, 5);
                ProductVersion version = service.GetProductVersion();

                Assert.Equal("12.3.4.5", version.ToString());
                Assert.True(version.IsValid);
            }
        }

        [Fact]
        public void MakesTheClientCacheWithItsVersionFile()
        {
            string root = Path.Combine(StoreFixture.BaseDirectory, "ClientCache");
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
            // A file in the cache folder's place makes creating the folder fail, so the first read
            // in the new domain throws. Once the file is deleted, the next read in the same domain
            // makes the folder and its version file, so the failure is not kept.
            File.WriteAllText(root, "a file where the folder goes");
            StoreFixture.InNewDomain(ConfigurationFile, () =>
            {
                string path = Path.Combine(StoreFixture.BaseDirectory, "ClientCache");
                Assert.Throws<ConfigurationException>(() => CacheConfigurationValues.ClientDataCacheRootPath);
                File.Delete(path);
                Assert.Equal(path, CacheConfigurationValues.ClientDataCacheRootPath);
                Assert.True(File.Exists(Path.Combine(path, CacheConfigurationValues.CacheVersionFileName)));
            });
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, CacheConfigurationValues.CacheVersionFileName), "1.0.0.0");
            File.WriteAllText(Path.Combine(root, "stale.dat"), "stale");

            StoreFixture.InNewDomain(ConfigurationFile, () => Assert.NotNull(CacheConfigurationValues.ConfigurationCachePath));

            Assert.False(File.Exists(Path.Combine(root, "stale.dat")));
            Assert.Equal(ProductVersion.Instance.ToString(), File.ReadAllText(Path.Combine(root, CacheConfigurationValues.CacheVersionFileName)));
            Assert.Equal(Path.Combine(root, CacheConfigurationValues.CacheDirectoryName), CacheConfigurationValues.ConfigurationCachePath);

            string cached = Path.Combine(CacheConfigurationValues.ConfigurationCachePath, "TrackIt.Core.Configuration.dat");
            Directory.CreateDirectory(CacheConfigurationValues.ConfigurationCachePath);
            File.WriteAllText(cached, "cached");
            using (Configuration service = ConfigurationFactory.GetInstance())
            {
                // Deleting the client cache for one locator removes that locator's .dat file from
                // the configuration cache.
                service.DeleteClientCache(ConfigurationLocatorFactory.GetRampConfigurationLocator("TrackIt.Core.Configuration"));
                Assert.False(File.Exists(cached));

                File.WriteAllText(Path.Combine(root, "stale.dat"), "stale");
                // The call with no locator clears the cache folder but keeps its version file.
                service.DeleteClientCache();
                Assert.False(File.Exists(Path.Combine(root, "stale.dat")));
                Assert.True(File.Exists(Path.Combine(root, CacheConfigurationValues.CacheVersionFileName)));
            }
        }

        [Fact]
        public void AMissingClientDataCacheDirectoryIsAnInvalidValue()
        {
            // Saves a copy of the test configuration without the ClientDataCacheDirectory setting,
            // under a unique temporary name that the finally block deletes.
            XDocument configuration = XDocument.Load(ConfigurationFile);
            configuration.Root.Element("appSettings").Elements().Where(setting => (string)setting.Attribute("key") == "ClientDataCacheDirectory").Remove();
            string configurationFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            configuration.Save(configurationFile);
            try
            {
                // The exception thrown in the new domain is serialized back into this one.
                BaseException exception = Assert.Throws<ConfigurationException>(() => StoreFixture.InNewDomain(configurationFile,
                    () => Assert.NotNull(CacheConfigurationValues.ClientDataCacheRootPath)));
                // Codes are compared by value because the error code object crossed the domain
                // boundary as a copy, so Assert.Same would not hold.
                Assert.Equal(ErrorCode.InvalidConfigurationValue.Code, exception.ErrorCode.Code);
                Assert.Equal("Invalid configuration value: ClientDataCacheDirectory=null", exception.Message);
            }
            finally
            {
                File.Delete(configurationFile);
            }
        }
    }
}
