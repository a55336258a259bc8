using System;
using System.Diagnostics;
using System.IO;

using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// Small helpers shared by both programs.
    /// </summary>
    public static class CommonMethodsDefine
    {
        private static readonly string[] _schemesWithoutSlashes = new string[]
        {
            "about:", "javascript:", "mailto:", "file:", "res:", "view-source:", "feed:"
        };

        /// <summary>
        /// Opens a file with the program the system associates with it; failures are logged.
        /// </summary>
        public static void OpenFile(string fileName)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(fileName);
                info.UseShellExecute = true;
                Process.Start(info);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The Uri of url, or null when url is empty or not of the given kind.
        /// </summary>
        public static Uri TryCreateUri(string url, UriKind kind)
        {
            Uri uri;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, kind, out uri))
            {
                return null;
            }
            return uri;
        }

        /// <summary>
        /// Makes a typed address navigable: an address with a scheme is kept, a local path
        /// becomes a file: URL, anything else is taken as a web address ("www.a.com" gives
        /// "http://www.a.com").
        /// </summary>
        public static string Validater(string url)
        {
            if (url == null)
            {
                return string.Empty;
            }
            string text = url.Trim();
            if (text.Length == 0 || text.IndexOf("://", StringComparison.Ordinal) > 0)
            {
                return text;
            }
            foreach (string scheme in _schemesWithoutSlashes)
            {
                if (text.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                {
                    return text;
                }
            }
            if (IsLocalPath(text))
            {
                return new Uri(text).AbsoluteUri;
            }
            return "http://" + text;
        }

        private static bool IsLocalPath(string text)
        {
            bool drive = text.Length >= 3 && char.IsLetter(text[0]) && text[1] == ':' && (text[2] == '\\' || text[2] == '/');
            return drive || text.StartsWith(@"\\", StringComparison.Ordinal) || text.StartsWith("/", StringComparison.Ordinal);
        }
    }
}
