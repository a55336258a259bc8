/*
 * Extends WindowTheme with a close box: three image ids translated through the StringTable from
 * the close-box, close-box-h and close-box-p keys, and a rectangle parsed from close-box-rect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    [Serializable]
    public class CompactWindowTheme : WindowTheme
    {
        private ushort _closeBox;
        public ushort CloseBox
        {
            get { return _closeBox; }
            set { _closeBox = value; }
        }

        private ushort _closeBoxH;
        public ushort CloseBoxH
        {
            get { return _closeBoxH; }
            set { _closeBoxH = value; }
        }

        private ushort _closeBoxP;
        public ushort CloseBoxP
        {
            get { return _closeBoxP; }
            set { _closeBoxP = value; }
        }

        private Rectangle _closeBoxRect = Rectangle.Empty;
        public Rectangle CloseBoxRect
        {
            get { return _closeBoxRect; }
            set { _closeBoxRect = value; }
        }
        public CompactWindowTheme(SolsaVio.Xml.UiElement e, StringTable st)
            : base(e, st)
        {
            this._closeBox = st.Translate(e["close-box"]);
            this._closeBoxH = st.Translate(e["close-box-h"]);
            this._closeBoxP = st.Translate(e["close-box-p"]);
            this._closeBoxRect = ThemeElement.ParseRectangle(e["close-box-rect"]);
        }
        /// <summary>
        /// Reports images when the base theme has any or when at least one close-box id is
        /// non-zero, so a theme that defines only the close box still counts as having images.
        /// </summary>
        public override bool HasImages() {
            return base.HasImages() || this._closeBox != 0 || this._closeBoxH != 0 || this._closeBoxP != 0;
        }
    }
}
