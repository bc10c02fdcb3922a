using System.IO;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Retrieves information for accessing the file cache for TrackIt
    /// (client cache).
    /// </summary>
    /// <remarks>
    /// This class provides the ability 
    /// to retrieve the location of the retrieved configuration data.
    /// Original TrackIt code created configuration objects, which is not 
    /// a practical approach.  
    /// </remarks>
    public class CacheConfigurationValues
    {
        #region Public Fields

        /// <summary>
        /// Directory name in which each configuration section is cached.
        /// </summary>
        public const string CacheDirectoryName = "ConfigurationCache";

        /// <summary>
        /// File extension use to identify the configuration section data files.
        /// </summary>
        public const string CacheFileExtension = ".dat";

        /// <summary>
        /// Specified file name used to store the version number of the cache.
        /// </summary>
        public const string CacheVersionFileName = "ClientCacheVersion.txt";

        #endregion Public Fields

        #region Private Static Fields

        /// <summary>
        /// Object used to synchronize acces to the client data cache directory.
        /// </summary>
        private static object _clientDataCacheDirectoryLock = new object();

        /// <summary>
        /// Path to where the configuration data is to be cached on the 
        /// client machine.
        /// </summary>
        /// <remarks>
        /// This value is lazily initialized and is only set once
        /// this class is used.
        /// </remarks>
        private static string _configurationCachePath;

        /// <summary>
        /// Root path to where the client data is to be cached on the 
        /// client machine.
        /// </summary>
        /// <remarks>
        /// This value is lazily initialized and is only set once
        /// this class is used.
        /// </remarks>
        private static string _clientDataCacheRootPath;

        #endregion Private Static Fields

        #region Public Static Properties

        /// <summary>
        /// Get the path where the configuration sections are cached by this service.
        /// </summary>
        public static string ConfigurationCachePath
        {
            get
            {
                // Double-checked lazy initialisation: the unlocked check skips the lock once set
                // and the inner check stops two threads computing it twice.
                if (_configurationCachePath == null)
                {
                    lock (_clientDataCacheDirectoryLock)
                    {
                        if (_configurationCachePath == null)
                        {
                            // NOTE: The cache path is always a subdirectory of the client data cache root.
                            // The cache root might be a remote location.
                            _configurationCachePath = Path.Combine(ClientDataCacheRootPath, CacheDirectoryName);
                        }
                    }
                }
                return _configurationCachePath;
            }
        }

        /// <summary>
        /// Get the root of the path where the client data needs to be cached.
        /// </summary>
        public static string ClientDataCacheRootPath
        {
            get
            {
                // Same double-checked pattern; the lock object is the one used by
                // ConfigurationCachePath and the reset, so the path and cache wipe stay in step.
                if (_clientDataCacheRootPath == null)
                {
                    lock (_clientDataCacheDirectoryLock)
                    {
                        if (_clientDataCacheRootPath == null)
                        {
                            using (Configuration configuration = ConfigurationFactory.GetInstance())
                            {
                                DirectoryInfo cacheDirectory = configuration.GetProductDeploymentValues().ClientDataCacheDirectory;
                                if (cacheDirectory == null)
                                {
                                    // A missing cache directory in deployment values is fatal; the
                                    // path stays null, so the next access tries again.
                                    throw new ConfigurationException(ErrorCode.InvalidConfigurationValue, "ClientDataCacheDirectory=null");
                                }
                                // Assigned only once the version check is through, so the unlocked
                                // check above never sees a folder that is being reset, and a failed
                                // check leaves the path null for the next access to try again.
                                VerifyClientDataCacheVersion(cacheDirectory.FullName);
                                
                                _clientDataCacheRootPath = cacheDirectory.FullName;
                            }
                        }
                    }
                }
                return _clientDataCacheRootPath;
            }
        }
        #endregion Public Static Properties

        #region Private Static Methods

        /// <summary>
        /// Verifies that the client cache currently being used is of the correct version.
        /// </summary>
        /// <remarks>
        /// If the cache is null or invalid, an empty cache is created.
        /// Currently, the verification check is only verifying the product version.
        /// </remarks>
        private static void VerifyClientDataCacheVersion(string clientDataCacheRootPath)
        {
            try
            {
                ProductVersion productVersion = ProductVersion.Instance;

                string clientVersionFilePath = Path.Combine(clientDataCacheRootPath,
                    CacheVersionFileName);

                // A missing folder or version file is handled like a version mismatch: the folder
                // is recreated empty with the current version.
                if (Directory.Exists(clientDataCacheRootPath)
                    && File.Exists(clientVersionFilePath))
                {
                    string clientCacheVersion = File.ReadAllText(clientVersionFilePath);
                    // Exact string comparison of the file text with the product version, so extra
                    // whitespace or a trailing newline counts as a mismatch and wipes the cache.
                    if (clientCacheVersion != productVersion.ToString())
                    {
                        ConfigurationLog.Warn(string.Format("Invalid client cache version {0} found, expected version: {1}. Resetting cache folder: {2}",
                            clientCacheVersion, productVersion.ToString(), clientDataCacheRootPath));
                        CreateEmptyClientDataCache(productVersion, clientDataCacheRootPath, clientVersionFilePath);
                    }
                }
                else
                {
                    // The cache directory or cache version file does not exist.  Create empty folder.
                    CreateEmptyClientDataCache(productVersion, clientDataCacheRootPath, clientVersionFilePath);
                }
            }
            catch (System.Exception e)
            {
                ConfigurationLog.Error(e, "Could not verify or set up the client cache version.");
                // Any IO or version failure is logged and rethrown wrapped; the root path is not
                // set, so the next read checks again.
                throw new ConfigurationException(e);
            }
        }

        private static void CreateEmptyClientDataCache(ProductVersion productVersion, string clientDataCacheRootPath, string clientVersionFilePath)
        {
            // Delete the cache directory, if it exists.
            if (Directory.Exists(clientDataCacheRootPath))
            {
                // Recursive delete of the whole client data root, not only the configuration
                // subfolder; every cached file under it is lost.
                Directory.Delete(clientDataCacheRootPath, true);
            }
            // Create the cache directory so that we can put the version number file in it.
            Directory.CreateDirectory(clientDataCacheRootPath);
            // Add the version number to the cache Version number file.
            File.WriteAllText(clientVersionFilePath, productVersion.ToString());
        }

        /// <summary>
        /// Deletes the client data cache and sets this cache information holder to refetch the data cache directory.
        /// </summary>
        public static void ResetClientDataCacheDirectory()
        {
            // Runs under the same lock as the lazy getters; they take the lock again on this
            // thread, which the monitor allows.
            lock (_clientDataCacheDirectoryLock)
            {
                if (Directory.Exists(_clientDataCacheRootPath))
                {
                    Directory.Delete(_clientDataCacheRootPath, true);
                }
                // Clearing the fields forces the getters to reload the paths and rewrite the
                // version file.
                _clientDataCacheRootPath = null;
                _configurationCachePath = null;
                // Read only for its effect: it recreates the folder and version file.
                string clientDataCacheRootPath = ClientDataCacheRootPath;
            }
        }

        #endregion Private Static Methods

    }
}
