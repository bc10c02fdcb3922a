/*
 * Creates Configuration instances from two appSettings entries: one naming an implementation class
 * with its assembly, and one naming an instance kind. On first successful use, under a lock, it
 * derives a type name from these, loads the type and caches it. Each later call builds a new
 * instance of that cached type by reflection, applies an optional host and port, and calls OnInit.
 * IsRunning and GetInstanceInformation go through the same path and turn a null instance into a
 * bootstrap error.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using TrackIt.Framework.Component;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    [DebuggerNonUserCode]
    public static class ConfigurationFactory
    {
        /// <summary>
        /// Guards the one-time initialization so that concurrent first callers resolve the type
        /// only once.
        /// </summary>
        private static Object FactoryInitializationLock = new Object();

        /// <summary>
        /// Stays false after a failed bootstrap, so each later call reads the settings again and
        /// retries.
        /// </summary>
        private static Boolean _isInitialized = false;
        private static String _wrapperImplementationClass;
        private static Type _wrapperImplementationClassType;

        private static String _configuredInstanceType;
        private static void InitializeDeploymentInformation()
        {
            _wrapperImplementationClass = ConfigurationManager.AppSettings["ConfigurationImplementationClass"];
            _configuredInstanceType = ConfigurationManager.AppSettings["ConfigurationInstanceType"];
        }


        public static Boolean IsRunning
        {
            get
            {
                Configuration instance = GetInstance();
                if (instance == null)
                {
                    // GetInstance signals a failed bootstrap by returning null rather than
                    // throwing; this turns that null into a ConfigurationException.
                    throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError);
                }
                return instance.IsRunning;
            }
        }

        public static InstanceInformation GetInstanceInformation()
        {
            Configuration instance = GetInstance();
            if (instance == null)
            {
                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError);
            }
            return instance.GetInstanceInformation();
        }

        #region Local Instance
        public static Configuration GetInstance()
        {
            // Both public overloads ask for DynamicInstance, so the instance kind always comes
            // from the ConfigurationInstanceType setting, or is LocalInstance when that setting is
            // empty.
            return GetInstance(ComponentInstanceType.DynamicInstance, null, 0);
        }
        #endregion Local Instance

        #region Remote Instance
        /// <summary>
        /// A null or empty host, or a port of zero or less, leaves the new instance's own values in
        /// place.
        /// </summary>
        public static Configuration GetInstance(String host, Int32 port)
        {
            return GetInstance(ComponentInstanceType.DynamicInstance, host, port);
        }
        #endregion Remote Instance


        private static Configuration GetInstance(ComponentInstanceType requestedInstanceType, String host, Int32 port)
        {
            Configuration returnInstance;

            try
            {
                if (_isInitialized == false)
                {
                    lock (FactoryInitializationLock)
                    {
                        // Checked again inside the lock because another thread may have finished
                        // initialization while this one waited.
                        if (_isInitialized == false)
                        {
                            InitializeDeploymentInformation();

                            if (_wrapperImplementationClass.IsEmptyOrNullString())
                            {
                                ConfigurationLog.Error("Configuration boostrap error. Implementation class not specified in configuration.");
                                // Returns null without setting _isInitialized, so the caller gets
                                // null instead of an exception and the next call tries again.
                                return null;
                            }

                            // Enum ToString yields the member name, "LocalInstance", which becomes
                            // part of the class name below.
                            String configuredInstanceType = ComponentInstanceType.LocalInstance.ToString();
                            if (ComponentInstanceType.DynamicInstance == requestedInstanceType)
                            {
                                if (_configuredInstanceType.IsNotEmptyOrNullString())
                                {
                                    configuredInstanceType = _configuredInstanceType;
                                }
                            }
                            else
                            {
                                configuredInstanceType = requestedInstanceType.ToString();
                            }

                            // The setting must hold a type name and an assembly name separated by
                            // a comma. Without a comma, indexing element 1 throws. Without a dot
                            // in the type name, LastIndexOf returns -1 and Substring throws. Both
                            // failures end in the generic catch.
                            String[] classAndAssemblyParts = _wrapperImplementationClass.Split(new Char[] { ',' });

                            // Replaces the last segment of the type name with "Configuration" plus
                            // the instance kind, and keeps only the first assembly part. With
                            // "Ns.Impl, Asm" and kind LocalInstance this gives
                            // "Ns.ConfigurationLocalInstance, Asm". Any parts after a second
                            // comma, such as a version, are dropped.
                            var qualifiedClassName = classAndAssemblyParts[0].Substring(0, classAndAssemblyParts[0].LastIndexOf("."))
                                                     + ".Configuration"
                                                     + configuredInstanceType
                                                     + ","
                                                     + classAndAssemblyParts[1];

                            // Passing false makes GetType return null instead of throwing when the
                            // type can't be found.
                            _wrapperImplementationClassType = Type.GetType(qualifiedClassName, false);

                            if (_wrapperImplementationClassType == null)
                            {
                                ConfigurationLog.Error("Configuration boostrap error. Cannot load type: " + qualifiedClassName);
                                return null;
                            }
                            // Set only after the type has loaded, so the cached type is non-null
                            // whenever this flag is true.
                            _isInitialized = true;
                        }
                    }
                }

                returnInstance = null;

                if (_wrapperImplementationClassType != null)
                {
                    // A new instance is created on every call. The type needs a public
                    // parameterless constructor, and the cast throws unless it derives from
                    // Configuration.
                    returnInstance = (Configuration)Activator.CreateInstance(_wrapperImplementationClassType);

                    if (host.IsNotEmptyOrNullString())
                    {
                        returnInstance.Host = host;
                    }

                    if (port > 0)
                    {
                        returnInstance.Port = port;
                    }

                    // OnInit always receives null init data from this path.
                    returnInstance.OnInit(null);
                }
            }
            catch (BaseException)
            {
                // Framework exceptions such as ConfigurationException pass through unchanged;
                // anything else is logged and wrapped with ComponentInitializationError.
                throw;
            }
            catch (Exception exception)
            {
                ConfigurationLog.Error(exception);
                throw new ConfigurationException(exception, ErrorCode.ComponentInitializationError);
            }

            return returnInstance;
        }
    }
}
