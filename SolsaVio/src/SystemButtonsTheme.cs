using System;
using System.Drawing;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// The minimise/maximise/close button bar of the main window: its background in the active,
    /// inactive ("-d") and tool-view ("-tv") states, and the box behind the buttons.
    /// </summary>
    [Serializable]
    public class SystemButtonsTheme : ThemeElement
    {
        public SystemButtonsTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            this._bgImage = st.Translate(e["bg-img"]);
            this._bgImageD = st.Translate(e["bg-img-d"]);
            this._bgImageTv = st.Translate(e["bg-img-tv"]);
            this._bgBoxImage = st.Translate(e["bg-box-img"]);
            this._bgBoxRect = ParseRectangle(e["bg-box-rect"]);
        }

        private ushort _bgImage;
        public ushort BgImage
        {
            get { return this._bgImage; }
            set { this._bgImage = value; }
        }

        private ushort _bgImageD;
        public ushort BgImageD
        {
            get { return this._bgImageD; }
            set { this._bgImageD = value; }
        }

        private ushort _bgImageTv;
        public ushort BgImageTv
        {
            get { return this._bgImageTv; }
            set { this._bgImageTv = value; }
        }

        private ushort _bgBoxImage;
        public ushort BgBoxImage
        {
            get { return this._bgBoxImage; }
            set { this._bgBoxImage = value; }
        }

        private Rectangle _bgBoxRect = Rectangle.Empty;
        public Rectangle BgBoxRect
        {
            get { return this._bgBoxRect; }
            set { this._bgBoxRect = value; }
        }
    }
}
