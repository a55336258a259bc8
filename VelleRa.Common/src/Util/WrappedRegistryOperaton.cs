using System;
using System.IO;
using Microsoft.Win32;

using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// The registry settings behind "start with the system" and "default browser", both for the
    /// current user. The browser is registered as the open command of the web address schemes
    /// (Software\Classes\&lt;scheme&gt;\shell\open\command), pointing at VelleRa.exe, which opens
    /// the address it is given; giving the browser role back removes those entries again.
    /// </summary>
    public static class WrappedRegistryOperaton
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string RunValueName = "VelleRa";
        private const string ClassesKey = @"Software\Classes";
        private static readonly string[] _schemes = new string[] { "http", "https" };

        private static string ExeFullPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelleRa.exe"); }
        }

        private static string OpenCommand
        {
            get { return "\"" + ExeFullPath + "\" \"%1\""; }
        }

        #region 开机启动
        public static bool IsAutoStart()
        {
            return !string.IsNullOrEmpty(RegistryUtil.GetStringValue(Registry.CurrentUser, RunKey, RunValueName));
        }

        public static void SetAutoStart(bool autoStart)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (autoStart)
                    {
                        key.SetValue(RunValueName, "\"" + ExeFullPath + "\"", RegistryValueKind.String);
                    }
                    else
                    {
                        key.DeleteValue(RunValueName, false);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        #endregion

        #region 默认浏览器
        /// <summary>
        /// True when every web scheme opens with this browser.
        /// </summary>
        public static bool IsDefaultExplorer()
        {
            foreach (string scheme in _schemes)
            {
                string command = RegistryUtil.GetStringValue(Registry.CurrentUser, GetCommandKey(scheme), string.Empty);
                if (!string.Equals(command, OpenCommand, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public static void SetAsDefaultExplorer()
        {
            try
            {
                foreach (string scheme in _schemes)
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GetCommandKey(scheme)))
                    {
                        key.SetValue(string.Empty, OpenCommand, RegistryValueKind.String);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Removes this browser's entries, so the system's own browser opens web addresses again.
        /// </summary>
        public static void SetIEAsDefaultExplorer()
        {
            try
            {
                foreach (string scheme in _schemes)
                {
                    if (string.Equals(RegistryUtil.GetStringValue(Registry.CurrentUser, GetCommandKey(scheme), string.Empty),
                        OpenCommand, StringComparison.OrdinalIgnoreCase))
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(ClassesKey + @"\" + scheme, false);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private static string GetCommandKey(string scheme)
        {
            return ClassesKey + @"\" + scheme + @"\shell\open\command";
        }
        #endregion
    }
}
