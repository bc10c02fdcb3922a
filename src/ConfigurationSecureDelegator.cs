/*
 * Provides the configuration service on a local file store. Each locator maps through GetFilePath
 * to one file, and GetRootSection either parses that file's bytes into a section tree or wraps the
 * raw bytes. SetSection serializes a tree back to XML through WriteSection and WriteParameter.
 * Every read or write records the CRC-32 of the file's bytes in a process-wide map, and
 * VerifyRootSectionCRCValue answers null only while the caller's CRC matches an entry still in
 * that map, so the reset methods force the next check to send the full section. All store access
 * takes one static lock, which public methods reenter through one another; product data comes from
 * the product database, the assembly version and the local time zone.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using TrackIt.Framework.Component;
using TrackIt.Utility.Common;
using TrackIt.Deployment.Common;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Hashing;
using System.Text;
using System.Xml;
using Npgsql;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// This interface is for configuration API's that are only available to programs running as root or service owner.
    /// </summary>
    public interface IConfigurationSecureDelegator : IDisposable
    {
        InstanceInformation GetInstanceInformation();
        Boolean IsRunning { get;}
        String Host{ get; set; }
        Int32 Port{ get; set; }
        ConfigurationSection GetRootSection(ConfigurationLocator locator);
        ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue);

        ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType);
        ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue);

        ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName);
        ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType);
        Int32 SetSection(ConfigurationLocator locator, ConfigurationSection section);
        void SetSections(ConfigurationLocator locator, IList sections);
        void DeleteSection(ConfigurationLocator locator, String sectionName);
        void DeleteAllSections(ConfigurationLocator locator);
        void ResetAllClientCacheChecksums();
        void ResetClientCacheChecksum(ConfigurationLocator configurationLocator);
        void DeleteClientCache();
        void DeleteClientCache(ConfigurationLocator configurationLocator);
        ProductVersion GetProductVersion();
        System.Version GetServiceVersion();
        DeploymentValues GetProductDeploymentValues();
        byte[] GetFileContent(ConfigurationLocator configurationLocator);
        TimeZoneInfo GetTrackItServerTimeZoneInfo();
        string GetTrackItServerTimeZoneName();

        // Methods only for internal use during Ramp initialization
        void OnInit(Object initData);
        void OnReinit(Object initData);
        void OnRegister();
        void OnDispose();
        void OnRelease();

    }

    /// <summary>
    /// Data never parses the XML, so it also returns the bytes of a file that is not section XML,
    /// such as one reached through a ServerFileLocator; Model and All parse.
    /// </summary>
    public enum ConfigurationContentType
    {
        All,
        Data,
        Model
    }

    /// <summary>
    /// The configuration service over a local store: each locator's root section is an XML file
    /// under the folder in the app setting CommonFilesFolder, and the product version is read from
    /// the product database.
    /// </summary>
    public class ConfigurationSecureDelegator : IConfigurationSecureDelegator
    {
        #region Private Fields

        /// <summary>
        /// Serializes reads and writes of the store.
        /// </summary>
        private static readonly Object StoreLock = new Object();

        /// <summary>
        /// The checksum last handed out for each stored file, for the whole process.
        /// </summary>
        private static readonly Dictionary<String, Int32> HandedOutChecksums = new Dictionary<String, Int32>();

        /// <summary>
        /// Set by OnInit and cleared by Dispose; the store methods work whether or not it is set,
        /// since only IsRunning reads it.
        /// </summary>
        private Boolean _isRunning;
        private String _host;
        private Int32 _port;

        #endregion Private Fields

        #region Instance

        /// <summary>
        /// Identifies this running service by the local host name and the current process id.
        /// </summary>
        public InstanceInformation GetInstanceInformation()
        {
            return new InstanceInformation(SystemUtility.GetHostName(), Process.GetCurrentProcess().Id);
        }

        public Boolean IsRunning
        {
            get { return _isRunning; }
        }

        public String Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public Int32 Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// Marks the delegator running; initData is ignored.
        /// </summary>
        public void OnInit(Object initData)
        {
            _isRunning = true;
        }

        /// <summary>
        /// A local store has nothing to reinitialize, register or release.
        /// </summary>
        public void OnReinit(Object initData)
        {
        }

        public void OnRegister()
        {
        }

        public void OnRelease()
        {
        }

        /// <summary>
        /// Goes through Dispose, so either path only clears the running flag; the static lock and
        /// checksum map outlive the instance.
        /// </summary>
        public void OnDispose()
        {
            Dispose();
        }

        public void Dispose()
        {
            _isRunning = false;
        }

        #endregion Instance

        #region Sections

        /// <summary>
        /// Defaults to Model, so callers get the parsed tree without the raw bytes attached.
        /// </summary>
        public ConfigurationSection GetRootSection(ConfigurationLocator locator)
        {
            return GetRootSection(locator, ConfigurationContentType.Model);
        }

        public ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, Int32 rootSectionCRCValue)
        {
            return VerifyRootSectionCRCValue(locator, ConfigurationContentType.Model, rootSectionCRCValue);
        }

        /// <summary>
        /// The stored root section, null when nothing is stored: the parsed tree (Model), a root
        /// holding the stored bytes in its ConfigurationData (Data), or both (All).
        /// </summary>
        public ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType)
        {
            // The lock spans reading the file and recording its checksum, so the recorded CRC
            // belongs to the bytes returned; GetFileContent takes the same lock again, which works
            // because a C# lock is reentrant for the thread holding it.
            lock (StoreLock)
            {
                return GetRootSection(locator, contentType, GetFileContent(locator));
            }
        }

        /// <summary>
        /// Null when the caller's CRC is the stored one and the checksum handed out for the locator
        /// has not been reset since; else the stored root section.
        /// </summary>
        public ConfigurationSection VerifyRootSectionCRCValue(ConfigurationLocator locator, ConfigurationContentType contentType, Int32 rootSectionCRCValue)
        {
            lock (StoreLock)
            {
                Byte[] content = GetFileContent(locator);
                // The map is checked before HandOutChecksum runs, and && stops early, so after a
                // reset the caller's CRC is not compared and GetRootSection records the checksum
                // anew. Example: if the stored bytes hash to 1234 and the entry is present,
                // sending 1234 gives null, while sending 999 returns the section and re-records
                // 1234.
                if (content != null && HandedOutChecksums.ContainsKey(GetFilePath(locator))
                    && HandOutChecksum(locator, content) == rootSectionCRCValue)
                {
                    // Null tells the caller its cached copy is current; a missing file skips this
                    // branch because content is null, and GetRootSection below then returns null
                    // as well.
                    return null;
                }
                return GetRootSection(locator, contentType, content);
            }
        }

        public ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName)
        {
            return GetSection(locator, sectionName, ConfigurationContentType.Model);
        }

        /// <summary>
        /// With Data the root is built without parsing and has no subsections, so only Model or All
        /// can find a named subsection; the lookup runs on the returned tree after the lock is
        /// released.
        /// </summary>
        public ConfigurationSection GetSection(ConfigurationLocator locator, String sectionName, ConfigurationContentType contentType)
        {
            ConfigurationSection rootSection = GetRootSection(locator, contentType);
            return (rootSection == null) ? null : ConfigurationSection.GetSubSection(rootSection, sectionName);
        }

        /// <summary>
        /// Stores the root of the section's tree, and returns the CRC it now carries. A root with
        /// no parameters and no subsections whose ConfigurationData holds content, as a Data read
        /// returns it or a request carries it, is stored as that content.
        /// </summary>
        public Int32 SetSection(ConfigurationLocator locator, ConfigurationSection section)
        {
            // Walks up to the root, so passing any subsection stores the whole tree it belongs to.
            ConfigurationSection rootSection = ConfigurationSection.GetRootSection(section);
            // A root with parameters or subsections, or one without raw content, is serialized to
            // XML, while a bare Data read is written back byte for byte, so a file that is not
            // section XML keeps its exact bytes.
            Byte[] content = (rootSection.HasParameters || rootSection.HasSubsections || rootSection.ConfigurationData.Length == 0)
                ? WriteRootSection(rootSection)
                : rootSection.ConfigurationData.Content;
            // Serialization happens before the lock, and only the file write and the checksum
            // record are serialized, so a locked reader never sees a recorded CRC that differs
            // from the bytes on disk.
            lock (StoreLock)
            {
                String filePath = GetFilePath(locator);
                // Creates the locator's folder on first write, including the AppConfigKey level
                // and any server-file subfolders; nothing happens when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllBytes(filePath, content);
                // Recording the CRC as handed out means a caller holding the returned value passes
                // VerifyRootSectionCRCValue without rereading the file.
                rootSection.CrcValue = HandOutChecksum(locator, content);
                return rootSection.CrcValue;
            }
        }

        public void SetSections(ConfigurationLocator locator, IList sections)
        {
            // Each section goes through SetSection separately and takes the lock per item;
            // sections that share one root rewrite the same file, and the last write is what
            // remains.
            foreach (ConfigurationSection section in sections)
            {
                SetSection(locator, section);
            }
        }

        /// <summary>
        /// Removes the named subsection and saves; naming the root deletes the stored file.
        /// </summary>
        public void DeleteSection(ConfigurationLocator locator, String sectionName)
        {
            // The lock covers the read, the edit and the save, so no other writer can change the
            // file in between; the nested calls reenter it.
            lock (StoreLock)
            {
                // The Model overload parses the tree, which the subsection removal below needs.
                ConfigurationSection rootSection = GetRootSection(locator);
                ConfigurationSection section = (rootSection == null) ? null : ConfigurationSection.GetSubSection(rootSection, sectionName);
                if (section == null)
                {
                    // A missing file and an unknown section name both end here.
                    throw new ConfigurationException(ConfigurationErrorCode.DeleteConfigurationError, sectionName);
                }

                // Reference comparison: if GetSubSection hands back the root itself, the whole
                // file is removed.
                if (section == rootSection)
                {
                    DeleteAllSections(locator);
                }
                else
                {
                    section.ParentSection.DeleteSubsection(section.Name);
                    // Saves the edited tree back through SetSection, which also records the new
                    // checksum.
                    SetSection(locator, rootSection);
                }
            }
        }

        public void DeleteAllSections(ConfigurationLocator locator)
        {
            lock (StoreLock)
            {
                String filePath = GetFilePath(locator);
                // File.Delete does nothing when the file is absent, so deleting twice is harmless;
                // the map entry is dropped along with the file.
                File.Delete(filePath);
                HandedOutChecksums.Remove(filePath);
            }
        }

        public byte[] GetFileContent(ConfigurationLocator configurationLocator)
        {
            lock (StoreLock)
            {
                String filePath = GetFilePath(configurationLocator);
                // Null, not an empty array, marks a missing file, and the section readers return
                // null on it.
                return File.Exists(filePath) ? File.ReadAllBytes(filePath) : null;
            }
        }

        #endregion Sections

        #region Client Cache

        public void ResetAllClientCacheChecksums()
        {
            lock (StoreLock)
            {
                // Clearing the map makes the next VerifyRootSectionCRCValue for every locator
                // return its full section, whatever CRC the caller sends.
                HandedOutChecksums.Clear();
            }
        }

        public void ResetClientCacheChecksum(ConfigurationLocator configurationLocator)
        {
            lock (StoreLock)
            {
                // Keyed by file path, the same key HandOutChecksum writes, so only this locator's
                // next check is forced to send the full section.
                HandedOutChecksums.Remove(GetFilePath(configurationLocator));
            }
        }

        public void DeleteClientCache()
        {
            CacheConfigurationValues.ResetClientDataCacheDirectory();
        }

        public void DeleteClientCache(ConfigurationLocator configurationLocator)
        {
            // The client cache file is named by the locator Key plus the cache extension, separate
            // from the store's own path.
            String cacheFilePath = Path.Combine(CacheConfigurationValues.ConfigurationCachePath,
                configurationLocator.Key + CacheConfigurationValues.CacheFileExtension);
            if (File.Exists(cacheFilePath))
            {
                File.Delete(cacheFilePath);
            }
        }

        #endregion Client Cache

        #region Product

        /// <summary>
        /// The latest entry of the product database's deployment log.
        /// </summary>
        public ProductVersion GetProductVersion()
        {
            // The connection and the command are both disposed once the result is built or the
            // read throws.
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["ProductDatabase"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(ProductVersion.VersionBuildNumberSQL, connection))
            {
                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is read; an empty result becomes a ConfigurationException
                    // rather than a default version.
                    if (!reader.Read())
                    {
                        throw new ConfigurationException(ErrorCode.InvalidConfigurationValue, "no entry in vDBDeploymentLogLastEntry");
                    }
                    // The first four columns, read as integers, supply the version parts in the
                    // order the ProductVersion constructor takes them.
                    return new ProductVersion(reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetInt32(3));
                }
            }
        }

        public System.Version GetServiceVersion()
        {
            // The version of the assembly containing this class, independent of the product
            // database.
            return typeof(ConfigurationSecureDelegator).Assembly.GetName().Version;
        }

        /// <summary>
        /// ClientDataCacheDirectory is the folder in the app setting of that name, null without it.
        /// </summary>
        public DeploymentValues GetProductDeploymentValues()
        {
            DeploymentValues deploymentValues = new DeploymentValues();
            // A relative setting resolves against the application base directory, so the result
            // does not depend on the working directory.
            String clientDataCacheDirectory = GetAppSettingPath("ClientDataCacheDirectory");
            if (clientDataCacheDirectory != null)
            {
                deploymentValues.ClientDataCacheDirectory = new DirectoryInfo(clientDataCacheDirectory);
            }
            return deploymentValues;
        }

        public TimeZoneInfo GetTrackItServerTimeZoneInfo()
        {
            // The server reports its own machine's local zone.
            return TimeZoneInfo.Local;
        }

        public string GetTrackItServerTimeZoneName()
        {
            // TimeZoneInfo.Local.Id is a Windows zone ID on Windows and an IANA ID elsewhere, so
            // the format of this name depends on the host.
            return TimeZoneInfo.Local.Id;
        }

        #endregion Product

        #region Store

        /// <summary>
        /// An app setting's folder, taken from the application base directory when relative; null
        /// when the setting is missing.
        /// </summary>
        private static String GetAppSettingPath(String key)
        {
            String value = ConfigurationManager.AppSettings[key];
            // Path.Combine returns the value unchanged when it is already absolute, so only
            // relative settings land under BaseDirectory.
            return value.IsEmptyOrNullString() ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value);
        }

        /// <summary>
        /// &lt;CommonFilesFolder&gt;/&lt;AppConfigKey&gt;/&lt;Key&gt;.xml, or the FilePath of a
        /// server file under &lt;CommonFilesFolder&gt;/&lt;AppConfigKey&gt;.
        /// </summary>
        private static String GetFilePath(ConfigurationLocator locator)
        {
            // If CommonFilesFolder is unset, GetAppSettingPath gives null and Path.Combine throws
            // ArgumentNullException, so every store call needs that setting.
            String folder = Path.Combine(GetAppSettingPath(ConfigurationConstants.AppConfigCommonFilesFolderConfigParam), locator.AppConfigKey);
            ServerFileLocator serverFileLocator = locator as ServerFileLocator;
            // Backslashes in a server file path become the platform separator; for example,
            // reports\daily.xml becomes reports/daily.xml on Linux and stays as it is on Windows.
            return (serverFileLocator != null)
                ? Path.Combine(folder, serverFileLocator.FilePath.Replace('\\', Path.DirectorySeparatorChar))
                : Path.Combine(folder, locator.Key + ConfigurationConstants.XMLFileExtension);
        }

        /// <summary>
        /// Remembers the CRC-32 of the stored bytes as handed out for the locator, and returns it.
        /// </summary>
        private static Int32 HandOutChecksum(ConfigurationLocator locator, Byte[] content)
        {
            // The unsigned CRC-32 is reinterpreted as a signed value, so hashes of 0x80000000 and
            // above turn negative (0xFFFFFFFF becomes -1), and callers must compare the Int32 as
            // is.
            Int32 checksum = unchecked((Int32)Crc32.HashToUInt32(content));
            // Keyed by the full file path, so two locators that resolve to the same file share one
            // entry; each write replaces any older CRC.
            HandedOutChecksums[GetFilePath(locator)] = checksum;
            return checksum;
        }

        /// <summary>
        /// The root section of the stored bytes, read as the content type asks; null when nothing
        /// is stored.
        /// </summary>
        private static ConfigurationSection GetRootSection(ConfigurationLocator locator, ConfigurationContentType contentType, Byte[] content)
        {
            if (content == null)
            {
                return null;
            }

            // Data builds an empty root named by the locator Key instead of parsing, so malformed
            // XML cannot fail that path; Model and All parse the bytes.
            ConfigurationSection rootSection = (contentType == ConfigurationContentType.Data)
                ? new ConfigurationSection(locator.Key, ConfigurationConstants.RootSectionPath, null)
                : ReadRootSection(content);
            // Data and All attach the exact bytes read, while Model leaves ConfigurationData as
            // the constructor made it.
            if (contentType != ConfigurationContentType.Model)
            {
                rootSection.ConfigurationData = new ConfigurationData(rootSection);
                rootSection.ConfigurationData.Content = content;
            }
            rootSection.Locator = locator;
            // Set last, since the changes above mark the section as unsaved.
            rootSection.CrcValue = HandOutChecksum(locator, content);
            return rootSection;
        }

        private static ConfigurationSection ReadRootSection(Byte[] content)
        {
            // XmlDocument.Load throws XmlException on malformed bytes, and that exception reaches
            // the caller of any Model or All read.
            XmlDocument document = new XmlDocument();
            using (MemoryStream stream = new MemoryStream(content))
            {
                document.Load(stream);
            }
            // The document element becomes the root whatever its tag, named by its name attribute.
            return ReadSection(document.DocumentElement, null);
        }

        /// <summary>
        /// Reads a section element: a root when it has no parent, else a subsection made as
        /// ConfigurationDataHandler.GetOrCreateSubsection makes one.
        /// </summary>
        private static ConfigurationSection ReadSection(XmlElement element, ConfigurationSection parentSection)
        {
            ConfigurationSection section;
            if (parentSection == null)
            {
                section = new ConfigurationSection(element.GetAttribute("name"), ConfigurationConstants.RootSectionPath, null);
            }
            else
            {
                // The subsection is both constructed with its parent and registered on it, giving
                // the two links that ParentSection and GetSubsections rely on.
                section = new ConfigurationSection(element.GetAttribute("name"), ConfigurationConstants.PathSeparator, parentSection);
                parentSection.SetSubsection(section);
            }

            // Children are read in document order; text, comments and other non-element nodes give
            // null from the as-cast and are skipped.
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                // Only elements tagged section recurse; every other element must be a known
                // parameter type, or ReadParameter throws.
                if (child != null && child.Name == "section")
                {
                    ReadSection(child, section);
                }
                else if (child != null)
                {
                    ConfigurationParameter parameter = ReadParameter(child, section);
                    section.SetParameter(parameter);
                    // Every attribute except name is kept on the parameter, so extra attributes
                    // such as from or to survive a round trip through WriteParameter.
                    foreach (XmlAttribute attribute in child.Attributes)
                    {
                        if (attribute.Name != "name")
                        {
                            parameter.SetAttribute(new ParameterAttribute(attribute.Name, attribute.Value, parameter));
                        }
                    }
                }
            }
            return section;
        }

        private static ConfigurationParameter ReadParameter(XmlElement element, ConfigurationSection section)
        {
            String name = element.GetAttribute("name");
            String text = element.InnerText;
            switch (element.Name)
            {
                case "string":
                    return new StringConfigurationParameter(name, text, section);
                case "text":
                    return new TextConfigurationParameter(name, text, section);
                case "integer":
                    // XmlConvert parses independently of culture, matching WriteParameter; bad
                    // text throws FormatException or OverflowException.
                    return new IntegerConfigurationParameter(name, XmlConvert.ToInt32(text), section);
                case "float":
                    return new FloatConfigurationParameter(name, XmlConvert.ToDouble(text), section);
                case "datetime":
                    // RoundtripKind keeps the DateTimeKind (UTC, local or unspecified) that
                    // WriteParameter wrote.
                    return new DateTimeConfigurationParameter(name, XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind), section);
                case "date":
                    // The text is a calendar type name written by WriteParameter: Type.GetType
                    // with true throws for an unknown name, the type is created through its
                    // parameterless constructor, and empty text means no calendar.
                    Calendar calendar = (text.Length == 0) ? null : (Calendar)Activator.CreateInstance(Type.GetType(text, true));
                    return new DateConfigurationParameter(name, calendar, section);
                case "list":
                    Collection<String> values = new Collection<String>();
                    // Only direct value children count, each contributing its inner text in order.
                    foreach (XmlElement value in element.SelectNodes("value"))
                    {
                        values.Add(value.InnerText);
                    }
                    return new ListConfigurationParameter(name, values, section);
                default:
                    throw new ConfigurationException(ConfigurationErrorCode.InvalidConfigurationParameterType, element.Name);
            }
        }

        private static Byte[] WriteRootSection(ConfigurationSection rootSection)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // No byte order mark is written, so the stored bytes, and therefore their CRC,
                // depend only on the tree.
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    WriteSection(writer, rootSection);
                }
                // ToArray runs after the writer is disposed, which flushes its buffer into the
                // stream; reading any earlier would miss the tail of the XML.
                return stream.ToArray();
            }
        }

        private static void WriteSection(XmlWriter writer, ConfigurationSection section)
        {
            writer.WriteStartElement("section");
            writer.WriteAttributeString("name", section.Name);
            // Parameters are written before subsections; ReadSection accepts them in any order, so
            // this order only shapes the file.
            foreach (ConfigurationParameter parameter in section.GetParameters().Values)
            {
                WriteParameter(writer, parameter);
            }
            foreach (ConfigurationSection subsection in section.GetSubsections().Values)
            {
                WriteSection(writer, subsection);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a parameter as the element of its type, numbers and dates invariant and a date
        /// parameter's calendar by its type name.
        /// </summary>
        private static void WriteParameter(XmlWriter writer, ConfigurationParameter parameter)
        {
            String elementName;
            String value = null;
            // value stays null for text and list parameters, whose content is written separately
            // below, and for a date with no calendar, which writes an empty element that is read
            // back as no calendar.
            switch (parameter)
            {
                case StringConfigurationParameter stringParameter:
                    elementName = "string";
                    // A null string value writes an empty element, which ReadParameter reads back
                    // as an empty string.
                    value = stringParameter.Value;
                    break;
                case TextConfigurationParameter textParameter:
                    elementName = "text";
                    break;
                case IntegerConfigurationParameter integerParameter:
                    elementName = "integer";
                    value = XmlConvert.ToString(integerParameter.Value);
                    break;
                case FloatConfigurationParameter floatParameter:
                    elementName = "float";
                    value = XmlConvert.ToString(floatParameter.Value);
                    break;
                case DateTimeConfigurationParameter dateTimeParameter:
                    elementName = "datetime";
                    value = XmlConvert.ToString(dateTimeParameter.Value, XmlDateTimeSerializationMode.RoundtripKind);
                    break;
                case DateConfigurationParameter dateParameter:
                    elementName = "date";
                    // Only the calendar's type name is stored, so a calendar comes back as a fresh
                    // instance of that type.
                    value = (dateParameter.Value == null) ? null : dateParameter.Value.GetType().FullName;
                    break;
                case ListConfigurationParameter listParameter:
                    elementName = "list";
                    break;
                default:
                    throw new ConfigurationException(ConfigurationErrorCode.InvalidConfigurationParameterType, parameter.GetType().Name);
            }

            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("name", parameter.Name);
            // Extra attributes follow name, and ReadSection restores all of them except name.
            foreach (ParameterAttribute attribute in parameter.GetAttributes().Values)
            {
                writer.WriteAttributeString(attribute.Name, attribute.Value);
            }
            if (parameter is TextConfigurationParameter)
            {
                // Text goes out as CDATA so markup characters survive unescaped; ReadParameter
                // gets it back through InnerText.
                writer.WriteCData(((TextConfigurationParameter)parameter).Value);
            }
            else if (parameter is ListConfigurationParameter)
            {
                foreach (String item in ((ListConfigurationParameter)parameter).Value)
                {
                    writer.WriteElementString("value", item);
                }
            }
            else if (value != null)
            {
                writer.WriteString(value);
            }
            writer.WriteEndElement();
        }

        #endregion Store
    }
}
