using System;

namespace VelleRa.Common
{
    /// <summary>
    /// A toolbar tool pushed by the platform (or shipped as a default).
    /// </summary>
    [Serializable]
    public class BaseToolInfo
    {
        private string _id;
        private string _text;
        private string _tip;
        private string _targetUrl;
        private string _registryPath;
        private bool _forceDisplay;
        private bool _forceSeq;
        private RoamImage _orRoamImage;
        private RoamImage _moRoamImage;
        private RoamImage _selectedRoamImage;

        public string Id { get { return _id; } set { _id = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string Tip { get { return _tip; } set { _tip = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }

        /// <summary>
        /// Registry value naming the local program the tool starts, if any.
        /// </summary>
        public string RegistryPath { get { return _registryPath; } set { _registryPath = value; } }
        public bool ForceDisplay { get { return _forceDisplay; } set { _forceDisplay = value; } }
        public bool ForceSeq { get { return _forceSeq; } set { _forceSeq = value; } }

        /// <summary>Normal image.</summary>
        public RoamImage OrRoamImage { get { return _orRoamImage; } set { _orRoamImage = value; } }
        /// <summary>Image under the mouse.</summary>
        public RoamImage MoRoamImage { get { return _moRoamImage; } set { _moRoamImage = value; } }
        /// <summary>Image when selected.</summary>
        public RoamImage SelectedRoamImage { get { return _selectedRoamImage; } set { _selectedRoamImage = value; } }
    }

    /// <summary>
    /// A sidebar tab pushed by the platform (or shipped as a default).
    /// </summary>
    [Serializable]
    public class BaseSideTabInfo
    {
        private string _id;
        private string _text;
        private string _tip;
        private string _targetUrl;
        private string _backupUrl;
        private bool _forceDisplay;
        private bool _forceSeq;
        private RoamImage _orRoamImage;
        private RoamImage _moRoamImage;
        private RoamImage _mdRoamImage;

        public string Id { get { return _id; } set { _id = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string Tip { get { return _tip; } set { _tip = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }
        public string BackupUrl { get { return _backupUrl; } set { _backupUrl = value; } }
        public bool ForceDisplay { get { return _forceDisplay; } set { _forceDisplay = value; } }
        public bool ForceSeq { get { return _forceSeq; } set { _forceSeq = value; } }

        /// <summary>Normal image.</summary>
        public RoamImage OrRoamImage { get { return _orRoamImage; } set { _orRoamImage = value; } }
        /// <summary>Image under the mouse.</summary>
        public RoamImage MoRoamImage { get { return _moRoamImage; } set { _moRoamImage = value; } }
        /// <summary>Image when pressed or selected.</summary>
        public RoamImage MdRoamImage { get { return _mdRoamImage; } set { _mdRoamImage = value; } }
    }

    /// <summary>
    /// A channel button of the main toolbar pushed by the platform.
    /// </summary>
    [Serializable]
    public class BaseChannelInfo
    {
        private string _id;
        private string _text;
        private string _tip;
        private string _targetUrl;
        private bool _forceDisplay;
        private bool _forceSeq;
        private RoamImage _orRoamImage;
        private RoamImage _moRoamImage;
        private RoamImage _mdRoamImage;

        public string Id { get { return _id; } set { _id = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string Tip { get { return _tip; } set { _tip = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }
        public bool ForceDisplay { get { return _forceDisplay; } set { _forceDisplay = value; } }
        public bool ForceSeq { get { return _forceSeq; } set { _forceSeq = value; } }

        /// <summary>Normal image.</summary>
        public RoamImage OrRoamImage { get { return _orRoamImage; } set { _orRoamImage = value; } }
        /// <summary>Image under the mouse.</summary>
        public RoamImage MoRoamImage { get { return _moRoamImage; } set { _moRoamImage = value; } }
        /// <summary>Image when pressed.</summary>
        public RoamImage MdRoamImage { get { return _mdRoamImage; } set { _mdRoamImage = value; } }
    }

    /// <summary>
    /// A tab of the main window's sidebar as the View menu lists it.
    /// </summary>
    [Serializable]
    public class SideTabInfo
    {
        private string _name;
        private string _text;
        private string _toolTip;
        private bool _selected;
        private int _index;

        public string Name { get { return _name; } set { _name = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; } }
        public bool Selected { get { return _selected; } set { _selected = value; } }
        public int Index { get { return _index; } set { _index = value; } }
    }
}
