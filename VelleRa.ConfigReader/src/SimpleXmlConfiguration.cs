/*
 * Reads an XML file whose root element's direct children are treated as sections, keeps them as a
 * list of SimpleXmlSection wrappers over the live XmlDocument, and writes the document back out.
 * The static constructor works out the fixed folders once: a config folder beside the executing
 * assembly, a fallback three levels above it, and per-user config and data folders under the
 * roaming application data folder, creating the last two. Each file-based loader first sets
 * _fullPath and then calls InnerLoad, which replaces _doc and rebuilds _sections; the user and
 * data loaders fall back to CreateConfiguration, which writes an empty root to _fullPath. Save and
 * AddSection use _doc, so a load or create must come first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using VelleRa.Base;
namespace VelleRa.ConfigReader
{
    /// <summary>
    ///   Loads very simple config files in the common configuration file format of:
    ///       <configuration>
    ///           <section>
    ///               <!--Each section has a list of key/value pairs in it.-->
    ///               <key>value</key>
    ///           </section>
    ///           <section>
    ///               <!--Nodes with attributes.-->
    ///               <node attribute="value">nodeValue</node>
    ///           </section>
    ///       </configuration>
    ///   Simple single-depth only obviously.
    /// </summary>
    public class SimpleXmlConfiguration
    {
        /// <summary>
        ///   The name of the root configuration node.
        /// </summary>
        public static readonly string NodeName = "configuration";

        /// <summary>
        /// 当前程序的路径
        /// </summary>
        public static readonly string DefaultConfigDirectory;
        public static readonly string DefaultUserConfigDirectory;
        public static readonly string DefaultDataConfigDirectory;
        public static readonly string DemoConfigDirectory;
        public static readonly string BaseUserDirectory;
        private static readonly string AlternateDefaultConfigDirectory;

        private string _fullPath;
        private XmlDocument _doc;

        static SimpleXmlConfiguration()
        {
            // Starts as the full file path of this assembly; cutting at the last directory
            // separator gives its folder, e.g. an assembly at C:\App\bin\x.dll yields C:\App\bin,
            // so the config folder becomes C:\App\bin\config\.
            DefaultConfigDirectory = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int pos = DefaultConfigDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            // The fallback climbs three folders up from the assembly folder into a
            // ClientConfiguration\Config tree; Load uses it only when the config folder beside the
            // assembly does not exist.
            AlternateDefaultConfigDirectory = DefaultConfigDirectory.Substring(0, pos) + "\\..\\..\\..\\ClientConfiguration\\Config\\";
            DefaultConfigDirectory = DefaultConfigDirectory.Substring(0, pos) + "\\config\\";
            // BaseUserDirectory is the application's root under roaming application data; the
            // default user config folder is its Default\Config subfolder, and the per-user folders
            // built by LoadUser and LoadData sit beside Default.
            DefaultUserConfigDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            BaseUserDirectory = DefaultUserConfigDirectory + "\\CncExplorer\\";
            DefaultUserConfigDirectory += "\\CncExplorer\\Default\\Config\\";

            DefaultDataConfigDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            DefaultDataConfigDirectory += "\\CncExplorer\\Default\\Data\\";
            #region 确保目录存在
            // Both default folders are created during type initialisation so SaveUser, SaveData
            // and the file-name loaders can write into them without checking; an IO error here
            // makes the type initializer throw and the class unusable.
            if (!System.IO.Directory.Exists(DefaultUserConfigDirectory))
            {
                System.IO.Directory.CreateDirectory(DefaultUserConfigDirectory);
            }
            if (!System.IO.Directory.Exists(DefaultDataConfigDirectory))
            {
                System.IO.Directory.CreateDirectory(DefaultDataConfigDirectory);
            }
            #endregion
        }

        public string FullPath
        {
            get { return _fullPath; }
        }

        public List<SimpleXmlSection> Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; with duplicate section names the first in
        /// document order wins, and null means no match.
        /// </summary>
        public SimpleXmlSection this[string sectionName]
        {
            get
            {
                foreach (SimpleXmlSection section in _sections)
                {
                    if (section.Name == sectionName)
                    {
                        return section;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Rebuilt on each successful load and cleared on create; AddSection and RemoveSection
        /// change it alongside the document so both stay in step.
        /// </summary>
        private List<SimpleXmlSection> _sections = new List<SimpleXmlSection>();

        public SimpleXmlConfiguration()
        {
        }

        /// <summary>
        /// On failure the exception is logged and false is returned, with no empty file created,
        /// unlike the user and data loaders.
        /// </summary>
        public bool Load(string fileName)
        {
            // 判断当前目录是不是debug或release目录
            if (System.IO.Directory.Exists(DefaultConfigDirectory))
            {
                _fullPath = DefaultConfigDirectory + fileName;
            }
            else
            {
                _fullPath = AlternateDefaultConfigDirectory + fileName;
            }

            #region 读取配置文件

            return InnerLoad();

            #endregion
        }

        /// <summary>
        /// Uses pathFileName exactly as given, with no default folder prefix.
        /// </summary>
        public bool LoadEx(string pathFileName)
        {
            this._fullPath = pathFileName;
            return InnerLoad();
        }

        /// <summary>
        /// Parses like InnerLoad but from the caller's stream: the stream is not closed here,
        /// _fullPath is left unchanged so a later Save() writes to the path of the last file load,
        /// and parse errors propagate instead of being logged.
        /// </summary>
        public void Load(System.IO.Stream stream)
        {
            _doc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities referenced
            // by the input.
            _doc.XmlResolver = null;
            _doc.Load(stream);
            _sections.Clear();

            // Load all our sections now.
            foreach (XmlNode childNode in _doc.DocumentElement.ChildNodes)
            {
                SimpleXmlSection subConfig = new SimpleXmlSection(childNode);
                _sections.Add(subConfig);
            }
        }

        /// <summary>
        /// On any load failure, including a missing file, a document with an empty root is created
        /// and saved to _fullPath, so the next load finds the file.
        /// </summary>
        public void LoadUser(string fileName)
        {
            _fullPath = DefaultUserConfigDirectory + fileName;
            if (!InnerLoad())
            {
                CreateConfiguration();
            }
        }

        /// <summary>
        /// A null or empty user name maps to the default user folder; otherwise the folder is
        /// BaseUserDirectory plus the name plus Config, created if absent, e.g. user bob and file
        /// a.xml give ...\bob\Config\a.xml.
        /// </summary>
        public void LoadUser(string userName, string fileName)
        {
            string userDirectory;
            if (string.IsNullOrEmpty(userName))
            {
                userDirectory = DefaultUserConfigDirectory;
            }
            else
            {
                userDirectory = SimpleXmlConfiguration.BaseUserDirectory + userName + "\\Config\\";
            }

            if (!System.IO.Directory.Exists(userDirectory))
            {
                System.IO.Directory.CreateDirectory(userDirectory);
            }
            _fullPath = userDirectory + fileName;

            if (!InnerLoad())
            {
                CreateConfiguration();
                this._sections.Clear();
            }
        }

        public void LoadData(string fileName)
        {
            _fullPath = DefaultDataConfigDirectory + fileName;
            if (!InnerLoad())
            {
                CreateConfiguration();
            }
        }

        public void LoadData(string userName, string fileName)
        {
            // Unlike LoadUser, a null or empty userName is not mapped to the default folder; the
            // Data folder is then built directly on BaseUserDirectory.
            string datadirectory = SimpleXmlConfiguration.BaseUserDirectory + userName + "\\Data\\";
            if (!System.IO.Directory.Exists(datadirectory))
            {
                System.IO.Directory.CreateDirectory(datadirectory);
            }
            this._fullPath = datadirectory + fileName;
            if (!InnerLoad())
            {
                CreateConfiguration();
            }
        }

        /// <summary>
        /// Writes to the _fullPath set by the last file load; failures, including a null _doc, are
        /// logged rather than thrown.
        /// </summary>
        public void Save()
        {
            try
            {
                _doc.Save(_fullPath);
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void Save(System.IO.Stream stream)
        {
            this._doc.Save(stream);
        }

        /// <summary>
        /// SaveUser and SaveData do not update _fullPath and let exceptions propagate, unlike
        /// Save().
        /// </summary>
        public void SaveUser(string fileName)
        {
            fileName = SimpleXmlConfiguration.DefaultUserConfigDirectory + fileName;
            _doc.Save(fileName);
        }

        public void SaveData(string fileName)
        {
            fileName = SimpleXmlConfiguration.DefaultDataConfigDirectory + fileName;
            _doc.Save(fileName);
        }

        /// <summary>
        /// The section is built against the root element, so a document must be loaded or created
        /// first; sections are appended in call order.
        /// </summary>
        public SimpleXmlSection AddSection(string name)
        {
            SimpleXmlSection section = new SimpleXmlSection(_doc.DocumentElement as XmlNode, name);
            _sections.Add(section);

            return section;
        }

        /// <summary>
        /// List.Remove does nothing if the wrapper is not in the list, but the wrapper is still
        /// asked to remove itself.
        /// </summary>
        public void RemoveSection(SimpleXmlSection rmSection)
        {
            _sections.Remove(rmSection);

            rmSection.Remove();
        }

        private bool InnerLoad()
        {
            try
            {
                // The file is released before sections are built; the XmlDocument holds its nodes
                // in memory, so sections stay valid afterwards.
                using (FileStream reader = new FileStream(_fullPath, FileMode.Open, FileAccess.Read))
                {
                    _doc = new XmlDocument();
                    _doc.XmlResolver = null;
                    _doc.Load(reader);
                }
                _sections.Clear();

                // Load all our sections now.
                foreach (XmlNode childNode in _doc.DocumentElement.ChildNodes)
                {
                    SimpleXmlSection subConfig = new SimpleXmlSection(childNode);
                    _sections.Add(subConfig);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
                return false;
            }
        }

        private void CreateConfiguration()
        {
            try
            {
                // The root name matches NodeName; _sections is cleared so the list matches the
                // empty document before Save writes it to _fullPath.
                string defaultxml = "<configuration/>";
                _doc = new XmlDocument();
                _doc.LoadXml(defaultxml);
                _sections.Clear();
                Save();
            }
            catch (System.Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
