using System.Collections.Generic;
using System.Runtime.CompilerServices;

using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Caches one locator per kind and key, so equal requests return the same instance. Every
    /// public method is synchronized on the type, which guards the shared map.
    /// </summary>
    public static class ConfigurationLocatorFactory
    {
        /// <summary>
        /// This creates a RAMP configuration locator with the componentNamespace as the VARNAME.
        /// </summary>
        /// <param name="componentNamespace"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetRampConfigurationLocator(string componentNamespace)
        {
            return GetRampConfigurationLocator(componentNamespace, string.Empty);
        }

        /// <summary>
        /// This creates a RAMP configuration locator with the componentNamespace as the VARNAME.
        /// </summary>
        /// <param name="componentNamespace"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetRampConfigurationLocator(string componentNamespace, string serviceName)
        {
            return GetRampConfigurationLocator(componentNamespace, serviceName, string.Empty);
        }

        /// <summary>
        /// This creates a RAMP configuration locator with the componentNamespace and serviceName
        /// as the VARNAME - use this if you are getting a configuration from a service.
        /// </summary>
        /// <param name="componentNamespace"></param>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetRampConfigurationLocator(string componentNamespace, 
            string serviceName, string serviceHostName)
        {
            if (ValueUtility.IsEmptyOrNullString(componentNamespace))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string rampLocKeyType = "Ramp";
            // The cache key comes from RampConfigurationLocator, so two requests are treated as
            // equal exactly when FormLocatorKey gives the same string.
            string key = RampConfigurationLocator.FormLocatorKey(componentNamespace, serviceName, serviceHostName);
            locator = CheckLocatorCache(rampLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new RampConfigurationLocator(componentNamespace, serviceName, serviceHostName);
            // The inner dictionary already exists here, because CheckLocatorCache creates it.
            _configLocatorMap[rampLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// This creates an AddIn configuration locator. This is similar to the Ramp config locator but serves a different
        /// purpose.
        /// </summary>
        /// <param name="addInNamespace"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetAddInConfigurationLocator(string addInNamespace)
        {
            if (ValueUtility.IsEmptyOrNullString(addInNamespace))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string addInLocKeyType = "AddIn";
            string key = addInNamespace;
            locator = CheckLocatorCache(addInLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new AddInConfigurationLocator(addInNamespace);
            _configLocatorMap[addInLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A system configuration locator - key should indicate the context of the configuration.
        /// </summary>
        /// <param name="configKey"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetSystemConfigurationLocator(string configKey)
        {
            if (ValueUtility.IsEmptyOrNullString(configKey))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string sysLocKeyType = "System";
            string key = configKey;
            locator = CheckLocatorCache(sysLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new SystemConfigurationLocator(configKey);
            _configLocatorMap[sysLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// This creates a technician preferences locator.
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetTechnicianPreferencesLocator(string userName)
        {
            if (ValueUtility.IsEmptyOrNullString(userName))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorUsername);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string userLocKeyType = "User";
            // Example: the user "jsmith" gives the key "TechnicianPreferences/jsmith".
            string key = string.Format("{0}{1}{2}", "TechnicianPreferences", "/", userName);
            locator = CheckLocatorCache(userLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new TechnicianPreferencesLocator(userName);
            _configLocatorMap[userLocKeyType].Add(key, locator);

            return locator;
        }


        /// <summary>
        /// A host log configuration locator.
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="hostName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetHostLogConfigurationLocator(string configKey, string hostName, string fileName)
        {
            if (ValueUtility.IsEmptyOrNullString(configKey))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            if (ValueUtility.IsEmptyOrNullString(hostName))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorHostname);
            }

            if (ValueUtility.IsEmptyOrNullString(fileName))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorFilename);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string hostlogLocKeyType = "Host";
            // Example: "Logs", "host1", "a.txt" give the key "Logs/host1/a.txt".
            string key = configKey + "/" + hostName + "/" + fileName;
            locator = CheckLocatorCache(hostlogLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new HostLogConfigurationLocator(configKey, hostName, fileName);
            _configLocatorMap[hostlogLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A user preferences configuration locator.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetUserPreferencesConfigurationLocator(string userId)
        {
            // There is no check on userId; a null value makes the key "UserPreferences.".
            string userPrefKey = "UserPreferences." + userId;

            ConfigurationLocator locator = CheckLocatorCache("User", userPrefKey);
            if (locator == null)
            {
                locator = new UserPreferencesLocator(userId);
                _configLocatorMap["User"].Add(userPrefKey, locator);
            }

            return locator;
        }

        /// <summary>
        /// A web user preferences configuration locator.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetWebUserPreferencesConfigurationLocator(string userId)
        {
            // Web users get the key "UserPreferences.Web." + userId in the shared "User" kind.
            return GetUserPreferencesConfigurationLocator("Web." + userId);
        }

        /// <summary>
        /// A system health configuration locator.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetSystemHealthConfigurationLocator()
        {
            ConfigurationLocator locator = null;

            // first check the cache
            locator = CheckLocatorCache("SystemHealth", "SystemHealthConfiguration");
            if (locator == null)
            {
                // create it
                locator = new SystemHealthConfigurationLocator();
                _configLocatorMap["SystemHealth"].Add("SystemHealthConfiguration", locator);
            }

            return locator;
        }

        /// <summary>
        /// A grid configuration locator.
        /// </summary>
        /// <param name="viewKey"></param>
        /// <param name="viewDefinition"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetGridConfigurationLocator(string viewKey, string viewDefinition)
        {
            if (ValueUtility.IsEmptyOrNullString(viewKey) || ValueUtility.IsEmptyOrNullString(viewDefinition))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string gridLocKeyType = "Grid";
            // Example: "Orders" and "Default" give "Orders.Default". The pair "a.b","c" has the
            // same key as "a","b.c".
            string key = viewKey + "." + viewDefinition;
            locator = CheckLocatorCache(gridLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new GridConfigurationLocator(viewKey, viewDefinition);
            _configLocatorMap[gridLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A dictionary configuration locator.
        /// </summary>
        /// <param name="cultureName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetDictionaryConfigurationLocator(string cultureName)
        {
            if (ValueUtility.IsEmptyOrNullString(cultureName))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string dictLocKeyType = "SpellCheck";
            // User dictionaries are cached under a kind of their own, so a culture name equal to a
            // user name still gets the system dictionary.
            string key = cultureName;
            locator = CheckLocatorCache(dictLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new DictionaryConfigurationLocator(cultureName, "SystemDictionary");
            _configLocatorMap[dictLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A user dictionary configuration locator.
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetUserDictionaryConfigurationLocator(string userName)
        {
            if (ValueUtility.IsEmptyOrNullString(userName))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string userDictLocKeyType = DictionaryConfigurationLocator.UserLocatorAppConfigKey;
            string key = userName;
            locator = CheckLocatorCache(userDictLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new DictionaryConfigurationLocator(userName, "UserDictionary");
            _configLocatorMap[userDictLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A reports configuration locator.
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="reportName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetReportsConfigurationLocator(string configKey, string reportName)
        {
            if (ValueUtility.IsEmptyOrNullString(configKey))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            if (ValueUtility.IsEmptyOrNullString(reportName))
            {
                // An empty report name raises the username error code.
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorUsername);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string repLocKeyType = "Reports";
            string key = configKey + "/" + reportName;
            locator = CheckLocatorCache(repLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new ReportsConfigurationLocator(configKey, reportName);
            _configLocatorMap[repLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A preview pane configuration locator.
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="templateName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetPreviewPaneConfigurationLocator(string configKey, string templateName)
        {
            if (ValueUtility.IsEmptyOrNullString(configKey))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            if (ValueUtility.IsEmptyOrNullString(templateName))
            {
                // An empty template name raises the filename error code.
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorFilename);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string prevLocKeyType = "PreviewPane";
            string key = configKey + "/" + templateName;
            locator = CheckLocatorCache(prevLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new PreviewPaneConfigurationLocator(configKey, templateName);
            _configLocatorMap[prevLocKeyType].Add(key, locator);

            return locator;
        }


        /// <summary>
        /// A remote control configuration locator.
        /// </summary>
        /// <param name="configKey"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetRemoteControlConfigurationLocator(string configKey)
        {
            if (ValueUtility.IsEmptyOrNullString(configKey))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string remoteLocKeyType = "RemoteControl";
            string key = configKey;
            locator = CheckLocatorCache(remoteLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new RemoteControlConfigurationLocator(configKey);
            _configLocatorMap[remoteLocKeyType].Add(key, locator);

            return locator;
        }

        /// <summary>
        /// A server file locator.
        /// </summary>
        /// <param name="serverFilePath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ConfigurationLocator GetServerFileLocator(string serverFilePath)
        {
            if (ValueUtility.IsEmptyOrNullString(serverFilePath))
            {
                throw new ConfigurationException(ConfigurationErrorCode.MissingConfigurationLocatorKey);
            }

            ConfigurationLocator locator = null;

            // first check the cache
            string serverFileLocKeyType = "Server";
            string key = serverFilePath;
            locator = CheckLocatorCache(serverFileLocKeyType, key);
            if (locator != null)
            {
                return locator;
            }

            // create and cache
            locator = new ServerFileLocator(serverFilePath);
            _configLocatorMap[serverFileLocKeyType].Add(key, locator);

            return locator;
        }

        #region Local Members

        private static ConfigurationLocator CheckLocatorCache(string typeKey, string locatorKey)
        {
            // Creates the inner dictionary for a new kind on first lookup. Callers then index it
            // directly when adding.
            if (!_configLocatorMap.ContainsKey(typeKey))
            {
                _configLocatorMap.Add(typeKey, new ConfigurationLocatorDictionary());
            }

            if (_configLocatorMap[typeKey].ContainsKey(locatorKey))
            {
                return _configLocatorMap[typeKey][locatorKey];
            }

            return null;
        }

        /// <summary>
        /// The map is static and never emptied, so every distinct key stays cached for the life of
        /// the process.
        /// </summary>
        private static Dictionary<string, ConfigurationLocatorDictionary> _configLocatorMap = new Dictionary<string, ConfigurationLocatorDictionary>();

        #endregion
    }
}
