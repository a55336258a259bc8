using System;
using System.Collections.Generic;
using System.Drawing;

namespace VelleRa.Common
{
    /// <summary>
    /// The updates the platform offers, by kind.
    /// </summary>
    [Serializable]
    public class UpdateInfos
    {
        private List<UpdateClientInfo> _updateClientInfoList = new List<UpdateClientInfo>();
        private List<UpdatePatchInfo> _updatePatchInfoList = new List<UpdatePatchInfo>();
        private List<UpdatePlugInInfo> _updatePlugInInfoList = new List<UpdatePlugInInfo>();
        private List<UpdateSkinsInfo> _updateSkinsInfoList = new List<UpdateSkinsInfo>();
        private List<UpdateSoftwareInfo> _updateSoftwareInfoList = new List<UpdateSoftwareInfo>();

        public List<UpdateClientInfo> UpdateClientInfoList { get { return _updateClientInfoList; } }
        public List<UpdatePatchInfo> UpdatePatchInfoList { get { return _updatePatchInfoList; } }
        public List<UpdatePlugInInfo> UpdatePlugInInfoList { get { return _updatePlugInInfoList; } }
        public List<UpdateSkinsInfo> UpdateSkinsInfoList { get { return _updateSkinsInfoList; } }
        public List<UpdateSoftwareInfo> UpdateSoftwareInfoList { get { return _updateSoftwareInfoList; } }
    }

    /// <summary>
    /// What every offered update has: a name, a description, the package's size and address,
    /// and its version.
    /// </summary>
    [Serializable]
    public abstract class UpdateInfoBase
    {
        private string _name;
        private string _description;
        private string _size;
        private string _uri;
        private string _version;

        public string Name { get { return _name; } set { _name = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public string Size { get { return _size; } set { _size = value; } }
        public string Uri { get { return _uri; } set { _uri = value; } }
        public string Version { get { return _version; } set { _version = value; } }
    }

    /// <summary>
    /// A new version of the client; Force means it must be installed.
    /// </summary>
    [Serializable]
    public class UpdateClientInfo : UpdateInfoBase
    {
        private bool _force;
        private string _versionDescription;

        public bool Force { get { return _force; } set { _force = value; } }
        public string VersionDescription { get { return _versionDescription; } set { _versionDescription = value; } }
    }

    [Serializable]
    public class UpdatePatchInfo : UpdateInfoBase
    {
        private bool _force;
        private int _patchLevel;

        public bool Force { get { return _force; } set { _force = value; } }
        public int PatchLevel { get { return _patchLevel; } set { _patchLevel = value; } }
    }

    [Serializable]
    public class UpdatePlugInInfo : UpdateInfoBase
    {
    }

    [Serializable]
    public class UpdateSkinsInfo : UpdateInfoBase
    {
        private bool _force;
        private Image _previewImage;

        public bool Force { get { return _force; } set { _force = value; } }
        public Image PreviewImage { get { return _previewImage; } set { _previewImage = value; } }
    }

    /// <summary>
    /// Third-party software offered for installation.
    /// </summary>
    [Serializable]
    public class UpdateSoftwareInfo : UpdateInfoBase
    {
        private string _supplier;

        public string Supplier { get { return _supplier; } set { _supplier = value; } }
    }
}
