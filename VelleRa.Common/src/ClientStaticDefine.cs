using System;
using System.IO;
using System.Windows.Forms;

namespace VelleRa.Common
{
    /// <summary>
    /// Process-wide statics: the hidden window that UI work is marshalled to (and that other
    /// processes find by its title), and the program's folders.
    /// </summary>
    public static class ClientStaticDefine
    {
        private static object _syncRoot = new object();

        private static Control _uiControl = null;

        private static bool _userConnected = false;

        /// <summary>
        /// The hidden ProcessCommunication window, created with its handle on first use; the
        /// programs touch it first on their main thread, which runs its message loop.
        /// </summary>
        public static Control UiControl
        {
            get
            {
                lock (_syncRoot)
                {
                    if (null == _uiControl)
                    {
                        ProcessCommunication window = new ProcessCommunication();
                        IntPtr handle = window.Handle;
                        _uiControl = window;
                    }
                    return _uiControl;
                }
            }
        }

        public static bool UserConnected
        {
            get { return _userConnected; }
            set { _userConnected = value; }
        }

        /// <summary>
        /// The folder of the running program, without a trailing separator.
        /// </summary>
        public static string GetExeDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static string ExePath
        {
            get { return GetExeDirectory(); }
        }

        /// <summary>
        /// Data shared by every user (and used when nobody is logged on).
        /// </summary>
        public static string CommonUserDataDirectory
        {
            get { return GetDirectory(Path.Combine(UserDataDirectory, "Default")); }
        }

        /// <summary>
        /// The parent of each user's own data folder (one folder per user name).
        /// </summary>
        public static string UserDataDirectory
        {
            get
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return GetDirectory(Path.Combine(Path.Combine(appData, "Brinovik"), "Data"));
            }
        }

        /// <summary>
        /// Shipped default pushed functions (functiondata.date and its resource folders).
        /// </summary>
        public static string DefaultFunPath
        {
            get { return GetResPath("fun"); }
        }

        /// <summary>
        /// Shipped default system configuration (systemconfig.date).
        /// </summary>
        public static string DefaultSystemConfigPath
        {
            get { return GetResPath("config"); }
        }

        /// <summary>
        /// Shipped default adverts (advertise.date and the pages it names).
        /// </summary>
        public static string DefaultADPath
        {
            get { return GetResPath("ad"); }
        }

        private static string GetResPath(string folder)
        {
            return Path.Combine(Path.Combine(GetExeDirectory(), "res"), folder) + Path.DirectorySeparatorChar;
        }

        private static string GetDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
    }
}
