using System;
using System.IO;

using SolsaVio;

namespace VelleRa.Common
{
    /// <summary>
    /// What the browser offers its plug-ins: its version, a settings file per plug-in (Guid.plg in
    /// the PlugIn folder of the user's config folder), and its host interfaces through
    /// QueryInterface, asked for by the interface's GUID (typeof(IHostExBrowser).GUID).
    /// </summary>
    public class ExtensionHost : IExtensionHost
    {
        private string _version;

        private object[] _hosts;

        public event EventHandler Quit;

        public event EventHandler Login;

        public event EventHandler Logout;

        /// <summary>
        /// Any of the host interfaces may be null; QueryInterface then answers null for it.
        /// </summary>
        public ExtensionHost(string version, IHostExBrowser hostExBrowser, object hostExWindow, object hostExUser, IUIFactory uiFactory)
        {
            _version = version;
            _hosts = new object[] { hostExBrowser, hostExWindow, hostExUser, uiFactory };
        }

        public string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// The caller closes the stream; null when the plug-in has saved nothing yet.
        /// </summary>
        public Stream LoadConfig(string guid)
        {
            return FileUtil.GetPlugInConfigFile(guid + ".plg");
        }

        public Stream SaveConfig(string guid)
        {
            return FileUtil.SavePlugInConfigFile(guid + ".plg");
        }

        /// <summary>
        /// The first host object implementing the interface whose GUID is given, else null.
        /// </summary>
        public object QueryInterface(string guid)
        {
            foreach (object host in _hosts)
            {
                if (host == null)
                {
                    continue;
                }
                foreach (Type type in host.GetType().GetInterfaces())
                {
                    if (string.Equals(type.GUID.ToString(), guid, StringComparison.OrdinalIgnoreCase))
                    {
                        return host;
                    }
                }
            }
            return null;
        }
    }
}
