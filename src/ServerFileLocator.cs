/*
 * Locator for a file on the server. It keeps the given path and builds its key from it.
 */
using System;

namespace TrackIt.Core.Configuration
{
    [Serializable]
    public class ServerFileLocator : ConfigurationLocator
    {
        protected ServerFileLocator() : base()
        {
        }

        public ServerFileLocator(string filePath)
        {
            // Backslashes become dashes, so a\b\c.xml gives the key a-b-c.xml. A null path throws
            // here.
            _key = filePath.Replace('\\', '-');
            _filePath = filePath;
            _appConfigKey = LocatorAppConfigKey;
        }

        public string FilePath { get { return _filePath; } set { _filePath = value; } }

        #region Local Members

        public const string TypeKey = "Server";
        public const string LocatorAppConfigKey = "ServerFile";

        private string _filePath;
        #endregion
    }
}
