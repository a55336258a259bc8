using System.Collections.Generic;
using System.ComponentModel;

using SolsaVio;

namespace VelleRa.Common
{
    /// <summary>
    /// A plug-in: a public class with a parameterless constructor in an assembly of the program's
    /// PlugIns folder. Its IExtensionMeta lists are the UI it adds to every browser window (any
    /// of them may be null); Initialize hands it the host before any window is built.
    /// </summary>
    public interface IExtension : IExtensionMeta
    {
        /// <summary>
        /// Whether the plug-in is in use; the manage dialog sets it and the manager saves it.
        /// </summary>
        bool Enable { get; set; }

        string Name { get; }

        string Guid { get; }

        string Company { get; }

        string AssemblyName { get; }

        string Description { get; }

        void Initialize(IExtensionHost host);

        /// <summary>
        /// The plug-in's pages for the configure dialog, built with the factory into the dialog's
        /// content panel; null or empty when it has none.
        /// </summary>
        List<ISettingTabPage> GetSettingTabPage(IUIFactory uiFactory, IPanel parent);

        void SettingOk(object sender, CancelEventArgs e);

        void SettingApply(object sender, CancelEventArgs e);

        void SettingDefault(object sender, SettingDefaultEventArgs e);
    }
}
