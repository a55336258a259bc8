using System;
using System.IO;
using System.IO.Compression;

namespace VelleRa.Common
{
    /// <summary>
    /// Where the programs keep their files, and streams over them. Settings (*.date) live under
    /// %AppData%\Brinovik\Config\&lt;user&gt;, data files under %AppData%\Brinovik\Data\&lt;user&gt;;
    /// "Default" stands for no user (machine-wide and anonymous files). Plug-in settings are in
    /// the PlugIn folder of the default config folder, pushed resources in the res folder of the
    /// default data folder, and clientsetting.xml is beside the programs. Files are plain XML.
    /// The Get* methods return null when the file does not exist; the Save* methods create the
    /// folder and return a new, empty file for writing, which the caller closes.
    /// </summary>
    public static class FileUtil
    {
        private const string DefaultUser = "Default";
        private const string ClientConfigFileName = "clientsetting.xml";
        private const string MetaFileName = "meta.xml";
        private const string ResFileExtension = ".zip";

        #region 配置文件
        public static Stream GetConfigFile(string name)
        {
            return GetConfigFile(name, null);
        }

        public static Stream GetConfigFile(string name, string userName)
        {
            return OpenRead(Path.Combine(GetConfigFolder(userName), name));
        }

        public static Stream SaveConfigFile(string name)
        {
            return SaveConfigFile(name, null);
        }

        public static Stream SaveConfigFile(string name, string userName)
        {
            return OpenWrite(Path.Combine(GetConfigFolder(userName), name));
        }

        /// <summary>
        /// clientsetting.xml beside the programs.
        /// </summary>
        public static Stream GetClientConfigFile()
        {
            return OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ClientConfigFileName));
        }
        #endregion

        #region 插件配置文件
        public static Stream GetPlugInConfigFile(string name)
        {
            return OpenRead(Path.Combine(PlugInConfigFolder, name));
        }

        public static Stream SavePlugInConfigFile(string name)
        {
            return OpenWrite(Path.Combine(PlugInConfigFolder, name));
        }

        /// <summary>
        /// True when the file was there and is now deleted.
        /// </summary>
        public static bool RemovePlugInConfigFile(string name)
        {
            string fileName = Path.Combine(PlugInConfigFolder, name);
            if (!File.Exists(fileName))
            {
                return false;
            }
            File.Delete(fileName);
            return true;
        }
        #endregion

        #region 数据文件
        public static Stream GetDataFile(string name)
        {
            return GetDataFile(name, null);
        }

        public static Stream GetDataFile(string name, string userName)
        {
            return OpenRead(Path.Combine(GetDataFolder(userName), name));
        }

        public static Stream SaveDataFile(string name)
        {
            return SaveDataFile(name, null);
        }

        public static Stream SaveDataFile(string name, string userName)
        {
            return OpenWrite(Path.Combine(GetDataFolder(userName), name));
        }

        /// <summary>
        /// A data file shipped with the programs, by its full path.
        /// </summary>
        public static Stream GetDefaultDataFile(string fileName)
        {
            return OpenRead(fileName);
        }
        #endregion

        #region 推送资源
        /// <summary>
        /// Where a downloaded resource package is saved: res\&lt;resId&gt;.zip in the default data
        /// folder. DecompressFile unpacks it into res\&lt;resId&gt;\.
        /// </summary>
        public static string GetResFileName(string resId)
        {
            return Path.Combine(PushedResFolder, resId + ResFileExtension);
        }

        /// <summary>
        /// The meta file (meta.xml) of a downloaded pushed resource.
        /// </summary>
        public static Stream GetMetaFile(string uri)
        {
            return OpenRead(Path.Combine(Path.Combine(PushedResFolder, uri), MetaFileName));
        }

        /// <summary>
        /// The meta file of a pushed resource shipped with the programs (res\fun\&lt;uri&gt;\).
        /// </summary>
        public static Stream GetDefaultMetaFile(string uri)
        {
            string folder = Path.Combine(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res"), "fun"), uri);
            return OpenRead(Path.Combine(folder, MetaFileName));
        }

        /// <summary>
        /// Unpacks a zip package into a folder named as the package without its extension, next
        /// to it (a.zip into a\), replacing that folder.
        /// </summary>
        public static void DecompressFile(string fileName)
        {
            string folder = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            ZipFile.ExtractToDirectory(fileName, folder);
        }

        public static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
        #endregion

        #region 路径
        private static string AppDataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brinovik"); }
        }

        private static string GetConfigFolder(string userName)
        {
            return Path.Combine(Path.Combine(AppDataFolder, "Config"), string.IsNullOrEmpty(userName) ? DefaultUser : userName);
        }

        private static string GetDataFolder(string userName)
        {
            return Path.Combine(Path.Combine(AppDataFolder, "Data"), string.IsNullOrEmpty(userName) ? DefaultUser : userName);
        }

        private static string PlugInConfigFolder
        {
            get { return Path.Combine(GetConfigFolder(null), "PlugIn"); }
        }

        private static string PushedResFolder
        {
            get { return Path.Combine(GetDataFolder(null), "res"); }
        }
        #endregion

        #region 读写
        /// <summary>
        /// The whole file in memory, so the file is not held open by a caller that forgets to
        /// close the stream.
        /// </summary>
        private static Stream OpenRead(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            return new MemoryStream(File.ReadAllBytes(fileName));
        }

        private static Stream OpenWrite(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
        }
        #endregion
    }
}
