using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using SolsaVio;
using VelleRa.Base;
using VelleRa.Common.UI;

namespace VelleRa.Common
{
    /// <summary>
    /// Loads the plug-ins of the program's PlugIns folder, keeps whether each is enabled or was
    /// uninstalled (extensions.xml in the PlugIn config folder), and opens the manage (18001) and
    /// configure (18002) dialogs that the Tools menu asks the client controller for.
    /// </summary>
    public class ExtensionManager : ICommandHandler
    {
        private const uint CmdManageExtensions = 18001;
        private const uint CmdConfigExtensions = 18002;
        private const string PlugInFolderName = "PlugIns";
        private const string ConfigFileName = "extensions.xml";

        private ExtensionHost _host;
        private IPrimaryController _clientController;
        private IUIFactory _uiFactory;
        private List<IExtension> _extensions = new List<IExtension>();
        private IDictionary<IExtension, ExtensionAdapter> _adapters = new Dictionary<IExtension, ExtensionAdapter>();
        private Dictionary<string, bool> _enableStates = new Dictionary<string, bool>();
        private List<string> _uninstalled = new List<string>();

        public ExtensionManager(ExtensionHost host, IPrimaryController clientController, IUIFactory uiFactory)
        {
            _host = host;
            _clientController = clientController;
            _uiFactory = uiFactory;

            _clientController.RegisterCmdUIHandler(new uint[] { CmdManageExtensions, CmdConfigExtensions },
                this, ClientStaticDefine.UiControl);
        }

        public List<IExtension> Extensions
        {
            get { return _extensions; }
        }

        /// <summary>
        /// The UI adapter of each plug-in, filled by the browser window that builds the plug-in's UI.
        /// </summary>
        public IDictionary<IExtension, ExtensionAdapter> Adapters
        {
            get { return _adapters; }
        }

        public IExtension QueryExtension(string guid)
        {
            foreach (IExtension ex in _extensions)
            {
                if (ex.Guid == guid)
                {
                    return ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Uninstalls a plug-in: its UI and settings file go, and it is not loaded again.
        /// </summary>
        public void UnloadExtension(string guid)
        {
            IExtension ex = QueryExtension(guid);
            if (ex == null)
            {
                return;
            }
            ExtensionAdapter adapter;
            if (_adapters.TryGetValue(ex, out adapter))
            {
                adapter.RemoveUI();
                _adapters.Remove(ex);
            }
            _extensions.Remove(ex);
            _enableStates.Remove(guid);
            if (!_uninstalled.Contains(guid))
            {
                _uninstalled.Add(guid);
            }
            FileUtil.RemovePlugInConfigFile(guid + ".plg");
        }

        /// <summary>
        /// Reads the saved states, then loads every plug-in class of the PlugIns folder's
        /// assemblies (the live updater installs each plug-in into a folder of its own there)
        /// that was not uninstalled. An assembly or class that fails is logged and skipped.
        /// </summary>
        public void LoadConfig()
        {
            ReadStates();

            string folder = Path.Combine(ClientStaticDefine.GetExeDirectory(), PlugInFolderName);
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories))
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(IExtension).IsAssignableFrom(type))
                        {
                            LoadExtension(type);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            }
        }

        public void SaveConfig()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("extensions");
            doc.AppendChild(root);
            foreach (IExtension ex in _extensions)
            {
                XmlElement element = doc.CreateElement("extension");
                element.SetAttribute("guid", ex.Guid);
                element.SetAttribute("enable", ex.Enable ? "true" : "false");
                root.AppendChild(element);
            }
            foreach (string guid in _uninstalled)
            {
                XmlElement element = doc.CreateElement("extension");
                element.SetAttribute("guid", guid);
                element.SetAttribute("uninstalled", "true");
                root.AppendChild(element);
            }
            using (Stream stream = FileUtil.SavePlugInConfigFile(ConfigFileName))
            {
                doc.Save(stream);
            }
        }

        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case CmdManageExtensions:
                    new ExtensionManageForm(_uiFactory, this).ShowDialog();
                    break;
                case CmdConfigExtensions:
                    new ExtensionConfigForm(_uiFactory, this).ShowDialog();
                    break;
            }
        }

        private void LoadExtension(Type type)
        {
            try
            {
                IExtension ex = (IExtension)Activator.CreateInstance(type);
                if (_uninstalled.Contains(ex.Guid) || QueryExtension(ex.Guid) != null)
                {
                    return;
                }
                bool enable;
                if (_enableStates.TryGetValue(ex.Guid, out enable))
                {
                    ex.Enable = enable;
                }
                ex.Initialize(_host);
                _extensions.Add(ex);
            }
            catch (Exception e)
            {
                BrinovikTrace.Error(e.ToString());
            }
        }

        private void ReadStates()
        {
            _enableStates.Clear();
            _uninstalled.Clear();
            try
            {
                using (Stream stream = FileUtil.GetPlugInConfigFile(ConfigFileName))
                {
                    if (stream == null)
                    {
                        return;
                    }
                    XmlDocument doc = new XmlDocument();
                    doc.Load(stream);
                    foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName("extension"))
                    {
                        string guid = element.GetAttribute("guid");
                        if (element.GetAttribute("uninstalled") == "true")
                        {
                            _uninstalled.Add(guid);
                        }
                        else
                        {
                            _enableStates[guid] = element.GetAttribute("enable") != "false";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
