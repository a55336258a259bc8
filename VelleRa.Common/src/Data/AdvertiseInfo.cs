using System;
using System.Drawing;

namespace VelleRa.Common
{
    /// <summary>
    /// An advert page of the sidebar advert panel.
    /// </summary>
    [Serializable]
    public class SideWindowADInfo
    {
        private string _id;
        private int _seqNo;
        private int _lastTime;
        private string _targetUrl;

        public string Id { get { return _id; } set { _id = value; } }
        /// <summary>Order of display.</summary>
        public int SeqNo { get { return _seqNo; } set { _seqNo = value; } }
        /// <summary>How long it is shown.</summary>
        public int LastTime { get { return _lastTime; } set { _lastTime = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }
    }

    /// <summary>
    /// A text advert of the status bar.
    /// </summary>
    [Serializable]
    public class StatusBarAdInfo
    {
        private string _id;
        private int _seqNo;
        private int _lastTime;
        private string _targetUrl;
        private string _text;
        private string _tip;

        public string Id { get { return _id; } set { _id = value; } }
        public int SeqNo { get { return _seqNo; } set { _seqNo = value; } }
        /// <summary>Seconds it is shown.</summary>
        public int LastTime { get { return _lastTime; } set { _lastTime = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string Tip { get { return _tip; } set { _tip = value; } }
    }

    /// <summary>
    /// A message shown by the tray's pop-up window: a pushed advert or a message of the client
    /// itself. ItemType says how it is shown (0 text, 1 pushed page, 10 a client message whose
    /// TargetUrl is a file to open). A text or client message is shown 10 s in a 260x150 window
    /// unless it says otherwise.
    /// </summary>
    [Serializable]
    public class IconTrayADInfo
    {
        private string _id;
        private int _seqNo;
        private int _lastTime = 10;
        private string _targetUrl;
        private string _text;
        private string _title;
        private int _itemType;
        private int _width = 260;
        private int _height = 150;
        private Icon _icon;

        public string Id { get { return _id; } set { _id = value; } }
        public int SeqNo { get { return _seqNo; } set { _seqNo = value; } }
        public int LastTime { get { return _lastTime; } set { _lastTime = value; } }
        public string TargetUrl { get { return _targetUrl; } set { _targetUrl = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public string Title { get { return _title; } set { _title = value; } }
        public int ItemType { get { return _itemType; } set { _itemType = value; } }
        public int Width { get { return _width; } set { _width = value; } }
        public int Height { get { return _height; } set { _height = value; } }
        public Icon Icon { get { return _icon; } set { _icon = value; } }
    }

    /// <summary>
    /// The meta data of a pushed tray page resource.
    /// </summary>
    [Serializable]
    public class BaseIconTrayADInfo
    {
        private string _id;
        private int _lastTime;
        private string _url;
        private string _title;
        private int _width;
        private int _height;
        private Icon _icon;

        public string Id { get { return _id; } set { _id = value; } }
        public int LastTime { get { return _lastTime; } set { _lastTime = value; } }
        public string Url { get { return _url; } set { _url = value; } }
        public string Title { get { return _title; } set { _title = value; } }
        public int Width { get { return _width; } set { _width = value; } }
        public int Height { get { return _height; } set { _height = value; } }
        public Icon Icon { get { return _icon; } set { _icon = value; } }
    }
}
