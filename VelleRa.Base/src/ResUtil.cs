using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace VelleRa.Base
{
    /// <summary>
    /// Called with the host and its logo once a logo asked for through
    /// ResUtil.GetWebSiteLogoImage has been fetched; the image is null when the fetch failed.
    /// </summary>
    public delegate void GetWebSiteLogoImageDelegate(string host, Image image);

    /// <summary>
    /// Reads the strings, images, icons and streams shipped beside the programs in the res folder.
    /// Each ResEnum member is one table, res/&lt;member&gt;.xml:
    /// <code>
    /// &lt;resources&gt;
    ///   &lt;string key="..."&gt;text&lt;/string&gt;
    ///   &lt;image key="..." file="img/blank.png"/&gt;
    ///   &lt;icon key="..." file="img/blank.ico"/&gt;
    ///   &lt;stream key="..." file="snd/blank.wav"/&gt;
    /// &lt;/resources&gt;
    /// </code>
    /// File names are relative to the res folder. Error messages for platform reply codes are in
    /// res/ErrorCode.xml, keyed by code. Pushed resources are read from the data folder
    /// (res/&lt;uri&gt;/) and the shipped defaults from the program's res/fun/&lt;uri&gt;/.
    /// </summary>
    public static class ResUtil
    {
        private const string ErrorTable = "ErrorCode";
        private const string BlankImageFile = "img/blank.png";
        private const string BlankIconFile = "img/blank.ico";

        private static readonly object _syncRoot = new object();
        private static readonly Dictionary<string, ResTable> _tables = new Dictionary<string, ResTable>();
        private static readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private static readonly Dictionary<string, Image> _logos = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

        private class ResTable
        {
            public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
            public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        }

        #region 字符串
        /// <summary>
        /// The text of key in the table, or an empty string when the table or key is missing.
        /// </summary>
        public static string GetString(ResEnum table, string key)
        {
            return GetString(table.ToString(), key);
        }

        /// <summary>
        /// The message shown for a reply code of the platform; codes the table lacks get a
        /// general message that names the code.
        /// </summary>
        public static string GetErrorMessage(string code)
        {
            string msg = GetString(ErrorTable, code);
            if (string.IsNullOrEmpty(msg))
            {
                msg = string.Format(GetString(ErrorTable, "Unknown"), code);
            }
            return msg;
        }
        #endregion

        #region 图片、图标、流
        /// <summary>
        /// A new copy of the image named by key, or a blank image when the key is missing.
        /// </summary>
        public static Image GetImage(ResEnum table, string key)
        {
            Image image = ToImage(GetResFile(table, "image", key));
            return image ?? ToImage(ReadResFile(BlankImageFile));
        }

        /// <summary>
        /// A new copy of the icon named by key, or a blank icon when the key is missing.
        /// </summary>
        public static Icon GetIcon(ResEnum table, string key)
        {
            Icon icon = ToIcon(GetResFile(table, "icon", key));
            return icon ?? ToIcon(ReadResFile(BlankIconFile));
        }

        /// <summary>
        /// A stream over the data named by key, or null when the key is missing.
        /// </summary>
        public static Stream GetStream(ResEnum table, string key)
        {
            byte[] data = GetResFile(table, "stream", key);
            return data == null ? null : new MemoryStream(data, false);
        }

        /// <summary>
        /// The image in a file, or null when it is missing or not an image.
        /// </summary>
        public static Image GetImageFromFile(string fileName)
        {
            return ToImage(ReadFile(fileName));
        }

        /// <summary>
        /// An image of a downloaded pushed resource (res/&lt;uri&gt;/&lt;fileName&gt; in the data folder).
        /// </summary>
        public static Image GetImageFromFile(string uri, string fileName)
        {
            return GetImageFromFile(GetPushedFile(PushedResFolder, uri, fileName));
        }

        /// <summary>
        /// An image of a shipped default pushed resource (res/fun/&lt;uri&gt;/&lt;fileName&gt; beside the program).
        /// </summary>
        public static Image GetDefaultImageFromFile(string uri, string fileName)
        {
            return GetImageFromFile(GetPushedFile(DefaultPushedResFolder, uri, fileName));
        }

        /// <summary>
        /// An icon of a downloaded pushed resource, or null when it is missing.
        /// </summary>
        public static Icon GetIconFromFile(string uri, string fileName)
        {
            return ToIcon(ReadFile(GetPushedFile(PushedResFolder, uri, fileName)));
        }

        /// <summary>
        /// The file of a pushed resource, or null when the meta data names none.
        /// </summary>
        private static string GetPushedFile(string folder, string uri, string fileName)
        {
            if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            return Path.Combine(Path.Combine(folder, uri), fileName);
        }

        /// <summary>
        /// The picture of a file chosen as a tool image: an image or icon file is read as it is,
        /// any other file gives its shell icon. Null when nothing can be read.
        /// </summary>
        public static Image GetFileImage(string fileName)
        {
            Image image = GetImageFromFile(fileName);
            if (image == null)
            {
                Icon icon = ExtractIcon(fileName);
                if (icon != null)
                {
                    image = icon.ToBitmap();
                }
            }
            return image;
        }

        /// <summary>
        /// The shell icon of a file, or the blank icon when the file has none.
        /// </summary>
        public static Icon GetFileIcon(string fileName)
        {
            return ExtractIcon(fileName) ?? ToIcon(ReadResFile(BlankIconFile));
        }
        #endregion

        #region 网站图标
        /// <summary>
        /// The logo of a site (its /favicon.ico). A logo fetched before is returned at once;
        /// otherwise a blank image is returned and the logo is fetched in the background, then
        /// handed to callback (on the caller's UI thread when it has one).
        /// </summary>
        public static Image GetWebSiteLogoImage(string host, GetWebSiteLogoImageDelegate callback)
        {
            string siteHost = GetHost(host);
            if (string.IsNullOrEmpty(siteHost))
            {
                return GetBlankImage();
            }
            return GetWebSiteLogoImage(siteHost, "http://" + siteHost + "/favicon.ico", callback);
        }

        /// <summary>
        /// As the two-argument form, with the logo at logoUrl (a page's own icon link).
        /// </summary>
        public static Image GetWebSiteLogoImage(string url, string logoUrl, GetWebSiteLogoImageDelegate callback)
        {
            string siteHost = GetHost(url);
            lock (_syncRoot)
            {
                Image logo;
                if (_logos.TryGetValue(logoUrl, out logo))
                {
                    return logo == null ? GetBlankImage() : new Bitmap(logo);
                }
            }

            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                Image fetched = DownloadImage(logoUrl);
                lock (_syncRoot)
                {
                    _logos[logoUrl] = fetched;
                }
                if (callback == null)
                {
                    return;
                }
                Image result = fetched == null ? null : new Bitmap(fetched);
                if (context != null)
                {
                    context.Post(delegate(object s) { callback(siteHost, result); }, null);
                }
                else
                {
                    callback(siteHost, result);
                }
            });
            return GetBlankImage();
        }

        private static Image DownloadImage(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] data = client.DownloadData(url);
                    return ToImage(data) ?? IconToImage(data);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Info(ex.Message);
                return null;
            }
        }

        private static string GetHost(string hostOrUrl)
        {
            if (string.IsNullOrEmpty(hostOrUrl))
            {
                return string.Empty;
            }
            Uri uri;
            if (hostOrUrl.IndexOf("://", StringComparison.Ordinal) > 0
                && Uri.TryCreate(hostOrUrl, UriKind.Absolute, out uri))
            {
                return uri.Host;
            }
            return hostOrUrl;
        }

        private static Image GetBlankImage()
        {
            return ToImage(ReadResFile(BlankImageFile));
        }
        #endregion

        #region 读取
        private static string ResFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "res"); }
        }

        private static string PushedResFolder
        {
            get
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(Path.Combine(Path.Combine(Path.Combine(appData, "Brinovik"), "Data"), "Default"), "res");
            }
        }

        private static string DefaultPushedResFolder
        {
            get { return Path.Combine(ResFolder, "fun"); }
        }

        private static string GetString(string tableName, string key)
        {
            string text;
            if (key != null && GetTable(tableName).Strings.TryGetValue(key, out text))
            {
                return text;
            }
            return string.Empty;
        }

        private static byte[] GetResFile(ResEnum table, string kind, string key)
        {
            string file;
            if (key != null && GetTable(table.ToString()).Files.TryGetValue(kind + ":" + key, out file))
            {
                return ReadResFile(file);
            }
            return null;
        }

        private static ResTable GetTable(string tableName)
        {
            lock (_syncRoot)
            {
                ResTable table;
                if (!_tables.TryGetValue(tableName, out table))
                {
                    table = LoadTable(Path.Combine(ResFolder, tableName + ".xml"));
                    _tables[tableName] = table;
                }
                return table;
            }
        }

        private static ResTable LoadTable(string fileName)
        {
            ResTable table = new ResTable();
            try
            {
                if (!File.Exists(fileName))
                {
                    return table;
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element == null)
                    {
                        continue;
                    }
                    string key = element.GetAttribute("key");
                    if (element.Name == "string")
                    {
                        table.Strings[key] = element.InnerText;
                    }
                    else
                    {
                        table.Files[element.Name + ":" + key] = element.GetAttribute("file");
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return table;
        }

        private static byte[] ReadResFile(string relativeName)
        {
            string fileName = Path.Combine(ResFolder, relativeName.Replace('/', Path.DirectorySeparatorChar));
            lock (_syncRoot)
            {
                byte[] data;
                if (!_files.TryGetValue(fileName, out data))
                {
                    data = ReadFile(fileName);
                    _files[fileName] = data;
                }
                return data;
            }
        }

        private static byte[] ReadFile(string fileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    return File.ReadAllBytes(fileName);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            return null;
        }

        private static Image ToImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(data))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return IconToImage(data);
            }
        }

        private static Image IconToImage(byte[] data)
        {
            Icon icon = ToIcon(data);
            return icon == null ? null : icon.ToBitmap();
        }

        private static Icon ToIcon(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            try
            {
                return new Icon(new MemoryStream(data));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Icon ExtractIcon(string fileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    return ToIcon(ReadFile(fileName)) ?? Icon.ExtractAssociatedIcon(fileName);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Info(ex.Message);
            }
            return null;
        }
        #endregion
    }
}
