/*
 * Derives a local file name from a download URL, picks a name that does not clash with a file in a
 * target folder, and gets the shell icon for a file name. ParseFileName isolates the last path
 * segment, and CheckFileExist appends a counter to it until no file with that name exists.
 * GetFileIcon works on its own. Every member is static.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Drawing;

using VelleRa.Base;
using VelleRa.Common;

namespace SyneVex
{
    class DownloadCommon
    {
        /// <summary>
        /// 解析文件名，返回的就是路径最后一个'/'的后面
        /// </summary>
        public static string ParseFileName(string url)
        {
            // Decoding first makes an encoded slash or backslash act as a real separator below.
            string checkPath = HttpUtility.UrlDecode(url);
            string filename = string.Empty;

            int start = checkPath.LastIndexOf('/');
            if (start == -1)
            {
                return string.Empty;
            }

            int end = checkPath.IndexOf('?', start);
            if (end == -1)
            {
                filename = checkPath.Substring(start + 1);
            }
            else
            {	// 如果 ? 在 / 后面。则表示有参数，所以只取中间的部分
                filename = checkPath.Substring(start + 1, end - start - 1);
            }

            // Decoded backslashes can remain inside the segment, so only the text after the last
            // one is kept.
            int separator = filename.LastIndexOfAny(new char[] { '\\', '/' });
            if (separator != -1)
            {
                filename = filename.Substring(separator + 1);
            }
            // A dot name refers to a directory, so it is treated like a URL with no slash and
            // yields an empty name.
            if (filename == "." || filename == "..")
            {
                return string.Empty;
            }
            return filename;
        }

        /// <summary>
        /// 检查文件是否已存在
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="localPath">绝对路径</param>
        /// <returns>如果已存在则加格式(1)（编号）,如果不存在则返回原文件名</returns>
        public static string CheckFileExist(string filename, string localPath)
        {
            int iFileIndex = 1;
            // The stem and extension come from the original name, so suffixes do not stack: if
            // "a.txt" and "a(1).txt" exist, the result is "a(2).txt".
            string fnWo = System.IO.Path.GetFileNameWithoutExtension(localPath + "\\" + filename);
            string fnExt = System.IO.Path.GetExtension(localPath + "\\" + filename);

            while (System.IO.File.Exists(localPath + "\\" + filename))
            {
                string name = fnWo + "(" + iFileIndex.ToString() + ")";
                filename = name + fnExt;
                iFileIndex++;
            }

            return filename;
        }

        public static List<string> ScrutinyExtNameList = new List<string>();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 根据文件名获取文件对应的Icon
        /// </summary>
        public static Icon GetFileIcon(string fullName, bool largeIcon)
        {
            Icon icon = null;

            try
            {
                Win32Api.SHFILEINFO fileinfo = new Win32Api.SHFILEINFO(true);
                int size = System.Runtime.InteropServices.Marshal.SizeOf(fileinfo);
                Win32Api.SHGFI flags;

                if (largeIcon)
                {
                    flags = Win32Api.SHGFI.SHGFI_ICON | Win32Api.SHGFI.SHGFI_USEFILEATTRIBUTES | Win32Api.SHGFI.SHGFI_LARGEICON;
                }
                else
                {
                    flags = Win32Api.SHGFI.SHGFI_ICON | Win32Api.SHGFI.SHGFI_USEFILEATTRIBUTES | Win32Api.SHGFI.SHGFI_SMALLICON;
                }

                Win32Api.SHGetFileInfo(fullName, 256u, out fileinfo, (uint)size, flags);
                // The returned icon is a clone with its own copy, so the shell handle can be
                // destroyed right afterwards.
                using (Icon shellIcon = Icon.FromHandle((fileinfo.hIcon)))
                {
                    icon = (Icon)shellIcon.Clone();
                }
                DestroyIcon(fileinfo.hIcon);
            }
            catch (Exception ex)
            {
                // Any failure in the shell lookup falls back to ResUtil's icon and logs the
                // exception.
                icon = ResUtil.GetFileIcon(fullName);
                BrinovikTrace.Error(ex.ToString());
            }

            return icon;
        }
    }
}
